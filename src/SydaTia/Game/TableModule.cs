/*
 * Names the tables loaded at startup and the step to run once they are loaded.
 * InitPreLoadTableMetaData assigns the list of table meta data, each entry carrying its table's
 * parse callback. OnTableLoadFinish then builds the constant arrays from ConstType and logs.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TableModule : AbstractTableModule
	{
		protected override void OnTableLoadFinish()
		{
			// Building the arrays here means TDConstTable's rows have already been parsed by this
			// point.
			TDConstTable.InitArrays(typeof(ConstType));
			Log.i("Load table finished");
		}

		protected override void InitPreLoadTableMetaData()
		{
			// To add a table, add its metaData here; a table left out of this list never has its
			// Parse reached through it.
			TableConfig.preLoadTableArray = new TDTableMetaData[]
            {
                TDConstTable.metaData,			
                TDLanguageTable.GetLanguageMetaData(),
                TDGuideTable.metaData,
                TDGuideStepTable.metaData,
                TDSocialAdapterTable.metaData,
                TDAdConfigTable.metaData,
                TDAdPlacementTable.metaData,
                TDAppConfigTable.metaData,
                TDRemoteConfigTable.metaData,
                TDPurchaseTable.metaData,
                TDElevatorConfigTable.metaData,
                TDTransportConfigTable.metaData,
                TDKitchenConfigTable.metaData,
                TDBlockInfoConfigTable.metaData,
                TDAreaFactorConfigTable.metaData,
                TDShopConfigTable.metaData,
   				TDPropItemConfigTable.metaData,
   				TDPackageItemConfigTable.metaData,  
                TDBarrierConfigTable.metaData,
                TDBigUpdateRewardConfigTable.metaData,
                TDMonsterWeightConfigTable.metaData,
			};
		}
	}
}
