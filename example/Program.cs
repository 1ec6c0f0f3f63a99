// The start: plays the Unity engine's part for the main-menu scene. It builds the scene, runs its frames
// and feeds it a player's input, one command a line on standard input, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

MenuScene scene = new MenuScene();
scene.Run();
Print(scene);
string line;
while (!Engine.hasQuit && Engine.loadedScene == null && (line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	scene.Command(line);
	if (!Engine.hasQuit && Engine.loadedScene == null)
		Print(scene);
}
if (Engine.loadedScene != null)
	Console.WriteLine("Scene loaded: " + Engine.loadedScene);

static void Print(MenuScene scene)
{
	Console.WriteLine("---- " + scene.State + " ----");
	foreach (GameObject root in Engine.sceneObjects.Where(o => o.transform.parent == null && o.activeInHierarchy))
		PrintObject(root, 0);
	Globals g = scene.globals;
	Console.WriteLine("league " + g.CurrentLiga + ", level " + g.CurreltLevel + ", coins " + g.userCoinNum + ", coins bought " + g.bCoinBuyed
		+ ", LeagueLock " + string.Join(" ", g.LeagueLock) + ", loadedgameLeague " + string.Join(" ", g.loadedgameLeague));
	Console.WriteLine("----");
}

// An object's line holds what it shows, and the names of its shown children that are bare images.
static void PrintObject(GameObject go, int depth)
{
	List<GameObject> children = Engine.sceneObjects.Where(o => o.transform.parent == go.transform && o.activeInHierarchy).ToList();
	List<GameObject> images = children.Where(c => Shows(c) == "" && !Engine.sceneObjects.Any(o => o.transform.parent == c.transform)).ToList();
	string inline = images.Count > 0 ? " [" + string.Join(" ", images.Select(c => c.name)) + "]" : "";
	Console.WriteLine(new string(' ', 2 * depth) + go.name + Shows(go) + inline);
	foreach (GameObject child in children.Except(images))
		PrintObject(child, depth + 1);
}

static string Shows(GameObject go)
{
	string shows = "";
	UILabel label = go.GetComponent<UILabel>();
	UIWidget widget = go.GetComponent<UIWidget>();
	if (label)
		shows += " \"" + label.text + "\"";
	else if (widget && !(widget is UISlicedSprite))
		shows += " colour " + widget.color.r.ToString("0.0", CultureInfo.InvariantCulture);
	UISlicedSprite sprite = go.GetComponent<UISlicedSprite>();
	if (sprite)
		shows += " sprite " + sprite.spriteName;
	UISlider slider = go.GetComponent<UISlider>();
	if (slider)
		shows += " slider " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture);
	BoxCollider collider = go.GetComponent<BoxCollider>();
	if (collider)
		shows += " collider " + (collider.enabled ? "on" : "off");
	AudioSource audio = go.GetComponent<AudioSource>();
	if (audio)
		shows += " volume " + audio.volume.ToString("0.00", CultureInfo.InvariantCulture) + (audio.isPlaying ? " playing" : "");
	return shows;
}
