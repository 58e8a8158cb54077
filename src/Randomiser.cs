/*
 * Randomiser returns a uniformly chosen element of its array on each Pick. RandomPick specialises
 * it to strings and exposes that choice through the Pick interface.
 */
using UnityEngine;

using Random = System.Random;

public class Randomiser <T> {
    Random random = new Random ();
    public T[] selections;
    public Randomiser (T[] selections) {
        this.selections = selections;
    }
    public T Pick() {
        // An empty array throws, because Next(0, 0) returns 0.
        return selections[random.Next (0, selections.Length)];
    }
}

public class RandomPick : Randomiser <string>, Pick {
    public RandomPick (string[] selections) : base (selections) {
    }
    string Pick.Pick () {
        return Pick ();
    }
}
