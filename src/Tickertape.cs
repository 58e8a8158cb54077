/*
 * Adds named feeds of random lines to Marquee. A feed is loaded once from a Resources text asset,
 * split on newlines and cached in a static dictionary shared by every Tickertape. Pick then shows
 * one random line from it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using Random = System.Random;

public class Tickertape : Marquee {
    /**
     Feed names and content files are case sensitive
     */
    static Feeds feeds = new Feeds ();
    Random random = new Random ();

    class Feeds : Dictionary <string, Pick> {
    }

    Pick Feed (string name) {
        if(!feeds.ContainsKey (name)) {
            string contents = (Resources.Load (name) as TextAsset)?.text;
            // A missing or empty asset is not cached, so it is retried on the next call, and Pick
            // shows an empty message instead.
            if(contents == null || contents.Length == 0)
                return null;
            addFeed (name, new RandomPick (contents.Split ('\n')));
        }
        return feeds[name];
    }
    public void addFeed (string name, Pick picker) {
        // Dictionary.Add throws if the name is already registered.
        feeds.Add (name, picker);
    }
    public void Pick (string name) {
        Show (Feed (name)?.Pick () ?? "");
    }
    public void Pick (params string[] names) {
        Show (Feed (names[random.Next (0, names.Length)])?.Pick () ?? "");
    }
 }
