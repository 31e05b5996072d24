#!/usr/bin/env bash
# Starts the on-air service replacement, runs the phone with http_proxy pointing at it, stops the service on exit.
#   stubs/start.sh [STATE]     STATE is the broadcast state the service answers: 2 = on air (default), else off air
# The phone reads typed commands from standard input; a file of commands can be piped in.
set -euo pipefail
cd "$(dirname "$0")/.."
for project in stubs/Device/Device.csproj stubs/OnAirServer/OnAirServer.csproj; do
    out=$(dotnet build -v q -nologo "$project" 2>&1) || { echo "$out" >&2; exit 1; }
done
exec 3< <(dotnet stubs/OnAirServer/bin/Debug/net10.0/OnAirServer.dll "${1:-2}")
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
read -r port <&3
http_proxy="http://127.0.0.1:$port" dotnet stubs/Device/bin/Debug/net10.0/Device.dll
