/*
 * Immutable pair of a banned word and its integer Type.
 */
using UnityEngine;

public class BanWord {
    public BanWord(int nType, string sWord) {
        this.Type = nType;
        this.Word = sWord;
    }

    public int Type { get; private set; }
    public string Word { get; private set; }
}
