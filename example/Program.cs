using System;

// The start: builds the character select scene, then runs one command a line from standard input
CharacterSelectScene scene = new CharacterSelectScene(args);
Console.WriteLine(scene.Describe());

string line;
while((line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	if(scene.Run(line))
	{
		Console.WriteLine(scene.Describe());
	}
}

scene.Destroy();
