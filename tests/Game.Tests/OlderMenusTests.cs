/*
 * Builds a MenuManager by hand on the Challenge results state and checks where its string commands
 * lead. OnResults goes to the main screen, makes sure a Challenge result exists for the menu to
 * show, then calls Init. Close destroys both the shown menu and the manager, so the next OnResults
 * starts alone.
 */
using UnityEngine;
using Xunit;

namespace ShotDuel.Tests
{
	// The older MenuManager menus: their own navigation.
	public class OlderMenusTests
	{
		static MenuManager OnResults()
		{
			Phone.Home();
			if (Court.GetGameScoresChallenge() == null) Court.SetGameScoresChallenge(new GameScoresResult());
			MenuManager menus = new GameObject("MenuManager").AddComponent<MenuManager>();
			menus.Init("MenuManager", Court.GetTouchManager(), MenuManager.MenuState.ResultChallenge, Root.instance);
			return menus;
		}

		static void Close(MenuManager menus, System.Type shown)
		{
			Object.DestroyImmediate(((Component)Object.FindObjectOfType(shown)).gameObject);
			Object.DestroyImmediate(menus.gameObject);
		}

		[Fact]
		public void ResultsGoOnToTryAgainOrBackToTheMainMenu()
		{
			MenuManager menus = OnResults();
			menus.ChangeState("SIGUIENTE");
			Assert.NotNull(Object.FindObjectOfType(typeof(MenuReintentar)));
			Close(menus, typeof(MenuReintentar));

			menus = OnResults();
			menus.ChangeState("MENU");
			Assert.NotNull(Object.FindObjectOfType(typeof(MenuInicio)));
			Assert.Null(Object.FindObjectOfType(typeof(MenuReintentar)));
			Close(menus, typeof(MenuInicio));
		}
	}
}
