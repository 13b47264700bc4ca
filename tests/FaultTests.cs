/*
 * Checks that order generation and customer timeouts leave the counter playable. Each test builds
 * a fresh Play with seed 1, loads level 1 through the menu, and reads GameManager fields after
 * typed commands. Game looks GameManager up by name on every access, so it always reads the scene
 * loaded at that moment.
 */
using System.Linq;
using FarmCashier;
using UnityEngine;
using Xunit;

// Faults in orders and timeouts, each through a level played at the counter.
public class FaultTests
{
    static GameManager Game => Play.Get<GameManager>("GameManager");

    /// <summary>
    /// The saved action is passed to Player.Start with seed 1, and the callers use it to write
    /// PlayerPrefs before the game starts.
    /// </summary>
    static Play Level(System.Action saved = null)
    {
        var play = new Play(1, saved);
        play.StartLevel(1);
        return play;
    }

    [Fact]
    public void AnOrderNeverHoldsOneItemTwice()
    {
        Level();
        // Twenty draws give repeats more chances to appear. A repeated item makes the Distinct
        // count smaller than the order length.
        for (int i = 0; i < 20; i++)
        {
            var order = Game.itemManager.returnItemForActiveInLevel();
            Assert.Equal(order.Length, order.Distinct().Count());
        }
    }

    [Fact]
    public void AfterATimeoutWithAnItemOnTheCounterTheNextCustomerCanBeServed()
    {
        var play = Level();
        // The Tomato stays on the counter while the wait runs out the customer's time, yet
        // customerCounter is still 1 afterwards.
        play.Do("click Tomato", "wait 50");
        Assert.Equal(1, Game.customerCounter);
        play.Serve();
        play.Do("wait 5");
        Assert.Equal(1, Game.serveCustomers);
        Assert.Equal(2, Game.customerCounter);
        Assert.False(Game.customer.isTimeOut);
    }

    [Fact]
    public void AfterATimeoutWithNotesHalfCollectedTheNextCashCustomerGetsChange()
    {
        var play = Level(() => PlayerPrefs.SetInt("isFirstTotRun", 1));
        foreach (var (name, price) in Play.Order()) play.Pick(name, price);
        play.Do("click Total", "wait 3");
        // Requiring at least two notes means one click leaves some notes uncollected when the
        // timeout hits.
        Assert.True(CurrencyManager._instance.currencyNotes.Length >= 2);
        play.Do("click CashNote(Clone)", "wait 50");
        play.Serve();
        play.Do("wait 5");
        Assert.Equal(1, Game.serveCustomers);
        // Coins above zero show that the change for the next customer was paid out.
        Assert.True(Play.Pref(GameConstants.totalCoins) > 0);
        Assert.Equal(0, Engine.Errors);
    }
}
