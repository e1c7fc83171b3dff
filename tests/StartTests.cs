/*
 * Checks that the title screen comes up with its GeneralManager. It then checks that
 * InitializeGame sets up a new game with the party Nugget and Sausage, the starting food, 10000
 * shinies and the TStoFP exit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void TitleScreenLoadsAndANewGameHoldsThePartyInventoryAndShinies()
    {
        Assert.Equal("Title Screen", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("GeneralManager").GetComponent<GeneralManager>());

        new GameState().InitializeGame();

        Assert.Equal(new[] { "Nugget", "Sausage" }, CurrentGameState.combatants.Select(c => c.Name));
        Assert.Equal(3, CurrentGameState.inventory[Item.GetItemByName("Old Fish")]);
        Assert.Equal(2, CurrentGameState.inventory[Item.GetItemByName("Lemon Wedge")]);
        Assert.Equal(10000, CurrentGameState.shinies);
        Assert.Equal("TStoFP", CurrentGameState.PairedExit);
    }
}
