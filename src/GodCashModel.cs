/*
 * The money god answer: current level, progress and the tier list, each tier shown as one
 * GodCash_Item row.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GodCashModel {
    public int caishenLevel;
    public int maxLevel;
    //提现进度 0..1
    public double caishenProcess;
    public List<GodCashItemModel> caishenList;
}

// 财神等级档位
[Serializable]
public class GodCashItemModel {
    public int level;
    public string cashStr;
    public string desc;
}
