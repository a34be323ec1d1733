/*
 * Loads the tower table from a downloaded asset bundle. It splits each tab-separated row into an
 * STowerTemplete, wraps it in a CTowerTemplete and stores it by id for lookup. LoadResource
 * requests the bundle and hands it to the AssetBundle overload of LoadConfig, which reads the
 * bundle's main TextAsset. The byte[] overload runs the same parse on raw bytes. Each load clears
 * the table first, and EN_CONFIG_COMPLETE is broadcast with this instance only after every row has
 * been stored. Each row also pulls its skill list and attack data from the skill and tower-attack
 * configs while it is parsed, so those configs need their data in place beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using UnityEngine;
using Calratec;

    public class CTowerTempleteConfig : ISingleton<CTowerTempleteConfig>
    {
        /// <summary>
        /// Keyed by the id column. A row whose id is already present makes Dictionary.Add throw,
        /// which stops the parse partway: rows stored before it stay, and no completion event is
        /// sent.
        /// </summary>
        private Dictionary<int, CTowerTemplete> TowerTempleteTable_;//基础信息
		/// <summary>
		/// Name of the asset bundle that LoadResource requests; change it before calling
		/// LoadResource to read a different bundle.
		/// </summary>
		public	string strAssetPath_ =  "Tower_config";
		public CTowerTempleteConfig()
        {
            // Created empty here so that lookups made before any load find nothing rather than
            // fail on a null table.
            this.TowerTempleteTable_ = new Dictionary<int, CTowerTemplete>();
        }
        public void LoadResource()
        {
			// The explicit Action<AssetBundle, EDownLoadResult> selects the AssetBundle overload
			// of LoadConfig. The table is filled only inside that callback, so wait for
			// EN_CONFIG_COMPLETE before reading it.
			CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
        }
        /// <summary>
        /// Parses raw table bytes with the same column layout and steps as the AssetBundle
        /// overload, but has no bundle to unload afterwards.
        /// </summary>
        void LoadConfig(byte[] asset, EDownLoadResult reuslt)
        {
            // A failed download or missing data leaves the previous table untouched and sends no
            // completion event.
            if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
                return;

            // Clearing first makes a reload replace the table instead of colliding with ids from
            // the last load.
            this.TowerTempleteTable_.Clear();
            //把表解析到数组中
            System.IO.MemoryStream ms = new System.IO.MemoryStream(asset);
            StreamReader sr = new StreamReader(ms, Encoding.UTF8);
            string line;
			// Discards the first line so it is never parsed as a data row.
			sr.ReadLine();
            while (!sr.EndOfStream) 
            {
                line = sr.ReadLine();
                // Blank lines, such as one left by a trailing newline, are skipped instead of
                // being split into columns.
                if (line == null || line == string.Empty || line.Length == 0)
                    continue;
                // j walks the columns left to right and each assignment below takes the next one,
                // so a row needs at least 46 columns. Extra columns are ignored, and a shorter row
                // throws IndexOutOfRangeException. Adding or reordering a column in the table
                // means moving the matching line here.
                int j = 0;
                string[] array = line.Split('\t');
                STowerTemplete templete = default(STowerTemplete);
                templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
                templete.strdesc = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.strname = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.getneednumber = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
                // The number is cast to EAttackAttribute without a range check, so any integer in
                // this column is accepted.
                templete.attribute = (EAttackAttribute)int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
                // InvariantCulture keeps '.' as the decimal separator whatever the device locale,
                // so a value such as 1.5 parses the same on every device.
                templete.atkpower_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.atkpower_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.atkpower_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.atkrange_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.atkrange_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.atkrange_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackinterval_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackinterval_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackinterval_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackhz_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackhz_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackhz_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.creatprice_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.creatprice_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.creatprice_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.atkdelaytime = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.prefabname = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.skinname_1 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.skinname_2 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.skinname_3 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.strgetdesc = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.isspecial = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
                templete.cooltime = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
                templete.attacktype = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
                templete.selectvoice = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.skillvoice = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.skilleffect = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.attackeffect = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.initialstar = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
                templete.taskkillstrange = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.modelzoom_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.modelzoom_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.modelzoom_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.skillstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackdesc_1 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.attacknumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.attackdesc_2 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.skilldesc_1 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                templete.skillnumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
                templete.skilldesc_2 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
                // Looked up now rather than on demand, so the template keeps whatever the skill
                // and tower-attack configs hold at this moment. Reloading those configs later does
                // not update templates already built.
                templete.skilllist = CSkillTempleteConfig.Instance().GetSkillTempleteByTowerId(templete.id);
                templete.towerattackdata = CTowerAttackConfig.Instance().GetTowerAttackByItemID(templete.id);
                CTowerTemplete t = new CTowerTemplete(templete);
                this.TowerTempleteTable_.Add(templete.id, t);
            }
            // Sent once, after every row is stored, with this config as the argument.
            Messenger.Broadcast<System.Object>(ESystemEventType.EN_CONFIG_COMPLETE, this); 
        }
		/// <summary>
		/// Callback used by LoadResource: takes the bundle's main asset as a TextAsset and runs the
		/// same row parse as the byte[] overload.
		/// </summary>
		void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
		{
			if (asset == null)
				return;
			if (reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
				return;
			this.TowerTempleteTable_.Clear();
			// The cast throws InvalidCastException if the bundle's main asset is not a TextAsset.
			TextAsset textasset = (TextAsset)asset.mainAsset;
			//把表解析到数组中
			System.IO.MemoryStream ms = new System.IO.MemoryStream (textasset.bytes);
			StreamReader sr = new StreamReader(ms, Encoding.UTF8);
			string line;
			sr.ReadLine();
			while (!sr.EndOfStream) 
			{
				line = sr.ReadLine();
				if (line == null || line == string.Empty || line.Length == 0)
					continue;
				int j = 0;
				string[] array = line.Split('\t');
				STowerTemplete templete = default(STowerTemplete);
				templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
				templete.strdesc = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.strname = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.getneednumber = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
				templete.attribute = (EAttackAttribute)int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
				templete.atkpower_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.atkpower_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.atkpower_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.atkrange_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.atkrange_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.atkrange_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackinterval_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackinterval_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackinterval_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackhz_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackhz_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackhz_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.creatprice_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.creatprice_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.creatprice_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.atkdelaytime = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.prefabname = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skinname_1 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skinname_2 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skinname_3 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.strgetdesc = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.isspecial = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
				templete.cooltime = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
				templete.attacktype = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
				templete.selectvoice = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skillvoice = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skilleffect = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.attackeffect = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.initialstar = int.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]));
				templete.taskkillstrange = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.modelzoom_0 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.modelzoom_1 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.modelzoom_2 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.skillstarhurt = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackdesc_1 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.attacknumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.attackdesc_2 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skilldesc_1 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skillnumber = float.Parse(CUtilityFunction.StringIsNullOrEmpty(array[j++]), CultureInfo.InvariantCulture);
				templete.skilldesc_2 = CUtilityFunction.StringIsNullOrEmpty(array[j++]);
				templete.skilllist = CSkillTempleteConfig.Instance().GetSkillTempleteByTowerId(templete.id);
				templete.towerattackdata = CTowerAttackConfig.Instance().GetTowerAttackByItemID(templete.id);
				CTowerTemplete t = new CTowerTemplete(templete);
				this.TowerTempleteTable_.Add(templete.id, t);
			}
			// Unload(true) also releases the loaded TextAsset, so it must follow parsing; the
			// parsed values remain in the table.
			asset.Unload(true);
			Messenger.Broadcast<System.Object>(ESystemEventType.EN_CONFIG_COMPLETE, this); 
			
		}
        /// <summary>
        /// 按物品ID获取塔模板
        /// </summary>
        public CTowerTemplete GetTowerTempleteByItemID(int itemId)
        {
            // The constructor always sets the table, so this returns null only if the field has
            // been reassigned.
            if (this.TowerTempleteTable_ == null)
                return null;
            // An unknown id logs a warning and falls through to null, so callers must check the
            // result.
            if (this.TowerTempleteTable_.ContainsKey(itemId))
                return this.TowerTempleteTable_[itemId];
            else
                Logger.w("The Tower "+ itemId +" Is Error!");
            return null;
        }
        public List<CTowerTemplete> GetTowerTemplete()
        {
            // Builds a new list on each call, so changing it does not alter the table, though the
            // CTowerTemplete objects themselves are shared.
            List<CTowerTemplete> lstTowerTempletes = new List<CTowerTemplete>();
            foreach(var o in this.TowerTempleteTable_)
            {
                lstTowerTempletes.Add(o.Value);
            }
            return lstTowerTempletes;
        }
        public List<int> GetTowerTempleteId()
        {
            // While the table is unchanged between calls, ids come out in the same enumeration
            // order as GetTowerTemplete, so the two lists line up index by index.
            List<int> lstTowerTempleteId = new List<int>();
            foreach (var o in this.TowerTempleteTable_)
            {
                lstTowerTempleteId.Add(o.Key);
            }
            return lstTowerTempleteId;
        }

    }
