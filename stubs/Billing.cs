// Stand-in for the app store's billing: it answers unpaid. Only a test's own call may set paid.
using System;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

public static class Billing
{
    internal static bool paid;

    public static void Purchase(string productId, Action<bool> done) => done(paid);
}
