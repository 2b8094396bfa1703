/*
 * Static helpers for server calls. CreatePost sends a form to serverUrl plus a path as a UniRx
 * observable, DeserializeJson parses replies with SimpleJSON, and ErrorResponse logs a failure and
 * can show the message dialogue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using UniRx;

public class NetworkManager {
	// The game server's address; the start points it at the server it runs.
	public static string serverUrl;

	public static IObservable<string> CreatePost(string path, WWWForm form, Dictionary<string, string> headers, bool isLogged, MessageDialogueInstance.CallBack retryCallBack){
		if (isLogged) {
			Debug.Log ("POST " + serverUrl + path);
		}
		// serverUrl and path are joined by plain concatenation, so serverUrl must be set before
		// the first call.
		return ObservableWWW.Post (serverUrl + path, form, headers);
	}

	public static JSONNode DeserializeJson(string json){
		return JSON.Parse (json);
	}

	public static void ErrorResponse(Exception ex, string message, bool showDialogue, MessageDialogueInstance.CallBack retryCallBack){
		// With no exception, only the message is logged.
		Debug.LogError (ex == null ? message : message + ": " + ex.Message);
		if (showDialogue) {
			// Needs TavernMenuManager.Instance and its messageDialogue to be set.
			TavernMenuManager.Instance.messageDialogue.Show (message, retryCallBack);
		}
	}

	public static void ErrorResponse(string message, bool showDialogue){
		ErrorResponse (null, message, showDialogue, null);
	}
}
