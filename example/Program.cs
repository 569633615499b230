// Starts the game's scene and plays it from the commands on standard input, one a line.
var host = new Host();
string line;
while ((line = System.Console.ReadLine()) != null)
{
    host.Run(line);
}
