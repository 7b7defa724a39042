// Starts the game at scene 0 and reads commands, one a line, until the input ends or the game quits.
Host.Start();
string line;
while ((line = System.Console.ReadLine()) != null && Host.Do(line))
{
}
