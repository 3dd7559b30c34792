using System;
using UnityEngine;

// The start: the scene, then one command a line from standard input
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

Engine.Destroy(scene.m_Board.gameObject);
Engine.Destroy(scene.m_GiantRoot);
