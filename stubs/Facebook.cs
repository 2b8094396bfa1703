// Stand-in for the Facebook SDK for Unity: only the namespace that QuestInformationPanel.cs imports.
namespace Facebook.Unity {
	internal class FacebookSdk { }
}
