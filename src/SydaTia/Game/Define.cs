/*
 * Holds game-wide tuning values in one class: starting currencies, block counts and ids, animation
 * state names, prefab, effect and sound resource names, offline and upgrade rates, ad limits and
 * tutorial step ids. Most of them are const, so their values are compiled into the code that uses
 * them. The three static fields can be changed while the game runs.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class Define 
    {
        public const int DEFAULT_COIN_NUM = 10;
        public const int DEFAULT_DIAMOND_NUM = 50;

        /// <summary>
        /// Static rather than const, so the upgrade level cap can be changed while the game runs.
        /// It is also the number of levels per block in KitchenConfig (TDKitchenConfigTable.GetDataId).
        /// </summary>
        public static int BLOCK_UPGRADE_LEVEL_MAX = 150;

        /// <summary>
        /// Block count limits. Block ids start at BLOCK_START_ID, and INIT_BLOCK_COUNT and
        /// LOADBLOCK_TRIGGER are plain counts alongside them.
        /// </summary>
        public const int MAX_BLOCK_NUM = 44;
        public const int COUNTRY_MAX_BLOCK_NUM_1 = 30;
        public const int COUNTRY_MAX_BLOCK_NUM_2 = 30;
        public const int COUNTRY_MAX_BLOCK_NUM_3 = 30;
        public const int COUNTRY_MAX_BLOCK_NUM_4 = 30;

        public const int INIT_BLOCK_COUNT = 20;
        public const int LOADBLOCK_TRIGGER = 5;
        public const int BLOCK_START_ID = 1;

        /// <summary>
        /// Gold 与 grapes 一样
        /// Monster 就是 monkey
        /// </summary>
        public const int MONSTER_MAX_LEVEL = 15;

        /// <summary>
        /// 動畫狀態參數
        /// </summary>
        public const string ANIM_COMMON_WALK = "2";
        public const string ANIM_COMMON_IDLE1 = "1";

        /// <summary>
        /// Prefab names that FellowSpawnerMgr.Init loads: the in-block worker and the ground cook.
        /// </summary>
        public const string WORKER_IN_BLOCK = "WorkerInBlock";
        public const string FELLOW_COOK_IN_TOP_FLOOR_PREFAB = "WorkerOnGround";

        public const string UI_COIN_EFFECT = "CoinRewardEffect";

        public const string SOUND_BUTTON_CLICK = "Sound_ButtonClick";
        public const string SOUND_BLOCK_UPGRADE = "Sound_LevelUp";
        public const string SOUND_PANEL_CLOSE = "Sound_Close";
        public const string SOUND_POSITIVE_EFFECT = "Sound_Positive";

        public const int OFFLINE_MIN_TIME = 60;                 //离线的最低时长（60秒）
        /// <summary>
        /// An ascending list of time thresholds. Because it is a static array, any code can change
        /// its elements at runtime.
        /// </summary>
        public static int[] TIME_THRESHOLD = new int[] { 2, 3, 5, 7, 10, 12, 15, 20, 25, 30, 40, 50, 60, 75, 90, 120, 150, 180 };

        public const int OFFLINE_RATE_MIN = 2;                  //离线后用于计算升级所需时间的系数（上下限）
        public const int OFFLINE_RATE_MAX = 6;
        public const int UPGRADE_RATE_MIN = 3;                  //升级所需时间的系数
        /// <summary>
        /// The minimum and maximum are both 3, so the upgrade time factor has no range to vary
        /// within.
        /// </summary>
        public const int UPGRADE_RATE_MAX = 3;

        public const string MONEY_SPLASH = "UseGoldEffect";      //加钱时的飘字特效
        public const string DIAMOND_SPLASH = "UseDiamondEffect";    //赚钻石飘字特效

        public const string EXP_TRAIL = "exp_Trail";               //拖尾特效
        public const string UPGRADE_EFFECT = "valueup";            //按钮光效
        public const string CLICK_EFFECT = "click_effect";         //按钮光效
        public const string MONSTER_GOLD_REWARD = "gold-BOSS";     //怪物金币奖励
        public const string MONSTER_DIAMOND_REWARD = "gem-BOSS";   //怪物钻石奖励
        public const string TOP_SPARK_EFFECT = "top_effect";       //场景出现的咖啡特效和电光闪烁
        public const int OFFLINE_MONEY_RATE = 10;
        public const int OFFLINE_EXP_RATE = 30;

        public const string REWARD_MONEY_EFFECT  = "MoneyEffect";
        public const string REWARD_DIAMOND_EFFECT = "DiamondEffect";

        public const string RATE_RECORD = "rate";
        public const int FREE_AD_COUNT = 3;
        public const float CLICK_SPEED_SCALE = 2.5f;
        //Analyses
        public const string DAILY_TIME = "TimePerDay";
        /// <summary>
        /// Names used as keys for analytics records, next to the DAILY_TIME key above.
        /// </summary>
        public const string TIME_LOGIN_ANALYS = "LifeTimeFirstLogin";
        public const int ELEVATOR_AUTO_THRESHOLD = 3;
        /// <summary>
        /// World layout counts: one country with two areas, and five barriers per area, so 1 × 2 ×
        /// 5 = 10 barriers in all.
        /// </summary>
        public const int COUNTRY_NUM = 1;
        public const int AREA_PER_COUNTRY_NUM = 2;
        public const int BARRIER_PER_AREA_NUM = 5;

        public const int EFFICIENCY_COOK_TIME = 8;
        public const int EFFICIENCY_ELEVATOR_TIME = 6;
        public const int EFFICIENCY_GROUND_TIME = 6;
        public const int AD_INCREASE_MAX_TIME = 6;
        /// <summary>
        /// Four hours in seconds: 4 × 60 × 60 = 14400.
        /// </summary>
        public const int AD_INCREASE_SEC_ONCE = 4 * 60 * 60;

        public const int GROUND_MAX_LEVEL = 1000;

        //引导步骤
        public const int GUIDE_SHOW_MONSTER = 1;
        public const int GUIDE_FIRST_BLOCK_UNLOCK = 2;
        public const int GUIDE_CLICK_WORKER_IN_BLOCK = 3;
        public const int GUIDE_CLICK_WORKER_IN_ELEVATOR = 4;
        public const int GUIDE_CLICK_WORKER_IN_GROUND = 5;
        public const int GUIDE_UPGRADE_BLOCK = 6;
        public const int GUIDE_LEVEL_5_TIP = 7;
        public const int GUIDE_CLICK_SHOP_BTN = 8;
        public const int GUIDE_CLICK_ITEM_BTN = 9;
        public const int GUIDE_CLICK_BOOST_BTN = 10;
        public const int GUIDE_CLICK_RECIPE_BTN = 11;
        public const int GUIDE_CLICK_MAP_BTN = 12;

        public const int DIAMOND_TO_SECOND = 120; 
        public const int AUTO_MOVE_LEVEL = 5;
        public const int SHOW_UPGRADE_BTN_LEVEL = 10;                //电梯-1F的UI次数升级到这个等级就出现UPGRADE
        public const int SHOW_BLOCK2_LEVEL = 15;                     //14号楼层升级到15级，25号楼层才会出现

        public const string DIAMOND_NOT_ENOUGH = "Diamond not enough";

        /// <summary>
        /// 升级免费倒计时
        /// </summary>
        public static int FREE_UPGRADE_TIME_COUNTER = 60 * 2;
    }
}
