/*
 * Opens a tavern for a test: reads tavern.json, lets the test change the parsed data, starts a
 * Tavern from it and performs each given action in order. Tests run one at a time, since game
 * state is held in static fields.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the tavern from example/tavern.json, changed as a test needs.
static class Game {
	public static Tavern Open(Action<JsonObject> change = null, params string[] actions) {
		JsonObject data = JsonNode.Parse(File.ReadAllText("tavern.json")).AsObject();
		change?.Invoke(data);
		Tavern tavern = Tavern.Load(data.ToJsonString());
		foreach (string action in actions) {
			tavern.Perform(action);
		}
		return tavern;
	}

	/// <summary>
	/// Appends a level 5 character with id 14 and type 2 to the data's characters list.
	/// </summary>
	public static void AddHero(JsonObject data) {
		data["characters"].AsArray().Add(JsonNode.Parse("{\"id\": 14, \"characterType\": 2, \"level\": 5, \"name\": \"Dale\"}"));
	}
}
