/*
 * Serializable data holders for remote-config entries, plus a static helper that answers A/B test
 * questions. RemotePair and TableRemotePair pair a RemoteConfigKey with a default and candidate
 * values, and the latter also names a table class. AbTestActor reads some flags from ABTestMgr by
 * key name and returns fixed values for the rest.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class RemotePair {
        public RemoteConfigKey key;
        public string defaultValue;
        public List<string> values;
    }
    [System.Serializable]
    public class TableRemotePair {
        public RemoteConfigKey key;
        public string tableClassName;
        public string defaultValue;
        public List<string> values;
    }
    [System.Serializable]
    public class AbTestActor {
        public static List<TDTableMetaData> GetGuideTableMetaDatas() {
            return null;
        }
        public static void ModifyDefineValue() {
            
        }
        public static string GetBlockTableName() {
            return ABTestMgr.S.GetValueString(RemoteConfigKey.block.ToString());
        }
        public static bool IsUnlockedItemChanged() {
            return true;
        }
        public static bool IsLockedItemChanged() {
            return false;
        }
        public static bool IsTutorialChanged() {
            // Any value except "0" turns this on, while the map test below needs exactly "true".
            return ABTestMgr.S.GetValueString(RemoteConfigKey.tutorial_change.ToString()) != "0";
        }
        public static bool IsInUpgradePanelAlwaysShowTest() {
            return true;
        }
        public static bool IsSuperUpgradeBtnShow() {
            return true;
        }
        public static bool IsInMapTest() {
            return ABTestMgr.S.GetValueString(RemoteConfigKey.map_test.ToString()) == "true";
        }
    }
}
