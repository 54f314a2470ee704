/*
 * Serializable holder for an award string and its wdText.
 */
using System;

[Serializable]
public class MulRewardModel {
    public string award;
    public string wdText;
}
