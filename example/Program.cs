// Opens the main menu, then reads one control's name a line and prints what the screen shows.
using System;

Host host = new Host ();
Console.WriteLine (host.Screen ());
string line;
while ((line = Console.ReadLine ()) != null)
    Console.WriteLine (host.Command (line.Trim ()));
