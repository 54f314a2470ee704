/*
 * Shapes of the home-screen and task answers. GameManager requests HomeInfo from URL_HOME_INFO at
 * start and whenever HomeInfo is broadcast, then rebroadcasts each result as ReloadHomeInfo;
 * TaskInfoModel pairs a task with the task info returned after claiming.
 */
using System;

namespace cj
{
    [Serializable]
    public class HomeInfo {
        //已答题数
        public int answerNum;
        //连对次数
        public int continuousNum;
        //连对奖励
        public string continuousAwardStr;
        //提现描述
        public string wdDesc;
        //提现进度 0..1
        public double wdPercentage;
        //体力
        public int strength;
    }

    [Serializable]
    public class TaskInfoModel {
        public TaskInfo taskInfo;
        //领取后的奖励
        public TaskInfo awardInfo;
    }

    [Serializable]
    public class TaskInfo {
        public int id;
        public string title;
        public int completedNum;
        public int targetNum;
        //1现金 . 2音符
        public int awardType;
        public string cashStr;
        //0无 . 1财神 . 2无 . 3红包群
        public int reference;
    }
}
