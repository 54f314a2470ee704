using System.Collections.Generic;
using LitJson;
using UnityEngine;

[HideInInspector]
public class BalanceModel {

    //余额
    public string balance;

    //音乐能量
    public string mind;

    /// <summary>
    /// Stays null if the payload has no wdList key.
    /// </summary>
    public List<BalanceItem>
        wdList;
}





[HideInInspector]
public class BalanceItem {
    //序号
    public int idx;
    // 唯一标识
    public int id;

    // 单位
    public string unit;

    //是否可提现
    public int ifUse;

    //1现金且可以提现 , 2现金且不可提现 , 3不可提现 , 0可提现
    public string cashStr;
    //类型 1金币 . 2现金 . 3实物
    public int type;


    public BananceExt ext;

}

/// <summary>
/// The -1 initialisers keep each progress value hidden when the payload leaves it out.
/// </summary>
[HideInInspector]

public class BananceExt {

    /// <summary>
    /// -1 不显示
    /// </summary>
    public double allProcess = -1;

    /// <summary>
    /// -1 不显示
    /// </summary>
    public double process = -1;
    /// <summary>
    /// -1 不显示
    /// </summary>
    public double process1 = -1;
    /// <summary>
    /// -1 不显示
    /// </summary>
    public double process2 = -1;
    //标题
    public string title;

    // 描述
    public string desc;
}
