// The phone a user drives: starts the app's launcher activity, then reads one command a line from standard input
// and prints the device log (see README.md for the commands).
using System;
using Phone;

Device device = new Device(typeof(Lanraria.Activitys.SplashActivity).Assembly);
device.Logged += Console.WriteLine;
device.Launch();
string line;
while (!device.Ended && (line = Console.ReadLine()) != null)
{
    string output = device.Run(line);
    if (output.Length > 0)
        Console.WriteLine(output);
}
