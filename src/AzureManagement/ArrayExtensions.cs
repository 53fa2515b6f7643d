/*
 * Lets any array run an action on each of its elements, in order, through Array.ForEach.
 */
using System;

namespace Daldevel.AzureManagement
{
    public static class ArrayExtensions
    {
        public static void ForEach<T>(this T[] items, Action<T> action) => Array.ForEach(items, action);
    }
}
