using System;
using System.IO;
using System.Linq;
using FarmCashier;
using UnityEngine;

/// <summary>Drives the player as a person would, with typed commands, and reads what it shows.</summary>
sealed class Play
{
    readonly StringWriter log = new StringWriter();

    public Play(int seed = 1, Action saved = null)
    {
        Engine.Out = log;
        Player.Start(seed, saved);
    }

    public string Do(Action step, params string[] commands)
    {
        int from = log.GetStringBuilder().Length;
        step();
        Do(commands);
        return log.ToString().Substring(from);
    }

    public string Do(params string[] commands)
    {
        int from = log.GetStringBuilder().Length;
        foreach (var command in commands) Player.Execute(command);
        return log.ToString().Substring(from);
    }

    public string Log => log.ToString();
    public static GameObject Find(string name) => Engine.Find(name);
    public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    public static string Sprite(string name) => Get<UnityEngine.UI.Image>(name).sprite.name;
    public static int Pref(string key) => PlayerPrefs.GetInt(key, 0);

    public void StartLevel(int level) => Do("click Play", "click Level" + level, "wait 1", "click PlayLevel", "wait 5");

    /// <summary>What the customer's bubble asks for: each item's name and price.</summary>
    public static (string name, int price)[] Order() =>
        Enumerable.Range(0, Find("OrderSlots").transform.childCount)
            .Select(i => Find("OrderSlots").transform.GetChild(i).gameObject)
            .Where(slot => slot.activeSelf)
            .Select(slot => (slot.GetComponent<OrderItem>().nameOfItem, slot.GetComponent<OrderItem>().priceOfItem))
            .ToArray();

    /// <summary>Picks an item onto the counter, types its price, adds it and puts it in the basket.</summary>
    public void Pick(string name, int price)
    {
        foreach (var tab in new[] { "VegetablesTab", "DairyTab", "SeedsTab" })
            if (Find(name) == null) Do("click " + tab);
        Do("click " + name, "wait 1");
        foreach (var digit in price.ToString()) Do("click Key" + digit);
        Do("click Plus", "click " + name + "(Clone)", "wait 2");
    }

    /// <summary>Serves the waiting customer from order to receipt, by cash or card.</summary>
    public void Serve()
    {
        foreach (var (name, price) in Order()) Pick(name, price);
        Do("click Total", "wait 3");
        if (Find("CreditCard(Clone)") != null)
        {
            Do("click CreditCard(Clone)", "wait 3");
            foreach (var digit in CreditCardMachine.Instance.totalPrice.ToString()) Do("click CardKey" + digit);
            Do("click CardOK", "wait 1", "click CardReceipt", "wait 2");
            return;
        }
        for (int i = 0; i < 10 && Find("CashNote(Clone)") != null; i++) Do("click CashNote(Clone)", "wait 0.5");
        GiveChange();
        Do("wait 1", "click Receipt", "wait 2");
    }

    /// <summary>Serves every customer of the level that is being played, then lets it end.</summary>
    public void FinishLevel()
    {
        var gm = Get<GameManager>("GameManager");
        for (int i = 0; i < 10 && gm.customerCounter < gm.totalCustomersOfLevel; i++) Do(Serve, "wait 9");
        Do("wait 3");
    }

    public void GiveChange()
    {
        double[] notes = { 100, 50, 20, 10, 5, 2, 1 };
        double owed;
        for (int i = 0; i < 10 && (owed = CurrencyManager._instance.getReturnCash()) > 0; i++)
            Do("click Note" + notes.First(n => n <= owed), "wait 1");
    }
}
