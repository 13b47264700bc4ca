using System.Collections.Generic;
using FarmCashier;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PaymentRuleTests
{
    // The greedy split of a bill into notes, largest first; what is below the smallest note is dropped.
    [Fact]
    public void BillSplitsIntoNotesLargestFirst()
    {
        Engine.Reset();
        var machine = new GameObject("Calculator").AddComponent<SMPOSMachine>();
        List<double> Split(float bill) => machine.CurrencyBreakDownList(bill, machine.currencyNotes);

        Assert.Equal(new double[] { 20, 20, 5 }, Split(45));
        Assert.Equal(new double[] { 100, 100, 50, 20, 5, 2, 2 }, Split(279));
        Assert.Equal(new double[] { 2 }, Split(2.6f));
        Assert.Empty(Split(0.5f));
    }
}
