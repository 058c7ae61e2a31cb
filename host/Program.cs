using System;
using UnityEngine.SceneManagement;

// Builds the scenes, loads Start, then runs each typed command; nothing runs between commands.
Scenes.Register();
SceneManager.LoadSceneNow("Start");
Commands commands = new Commands(Console.Out);
string line;
while ((line = Console.ReadLine()) != null)
	commands.Run(line);
