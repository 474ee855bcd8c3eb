using System;

public interface IWeightedObject
{
    int Weight { get; }
}

public static class WeightedObjectHelper
{
    private static readonly Random s_random = new Random();

    /// <summary>
    /// Picks an entry at random, each in proportion to its weight.
    /// </summary>
    public static T get_random_object<T>(T[] objects) where T : IWeightedObject
    {
        int total_weight = 0;
        foreach (T obj in objects) {
            total_weight += obj.Weight;
        }

        int roll = s_random.Next(total_weight);
        foreach (T obj in objects) {
            roll -= obj.Weight;
            if (roll < 0) {
                return obj;
            }
        }
        return default(T);
    }
}
