/*
 * Serializable pair of an integer strength and a balanceAward string.
 */
using System;

[Serializable]
public class MusicPowerModel {
    public int strength;
    public string balanceAward;
}
