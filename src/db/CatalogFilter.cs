/*
 * Turns catalog items into export rows and looks up items by an item-id prefix. buildList queries
 * the named catalog table for ids whose description starts with the given text, then maps each id
 * through the caller's id-to-item table. The two buildAllSelected methods walk a table of catalog
 * name to item table and keep the items whose Export flag is set. They build one
 * ExportCatalogItemDto per kept item and differ only in whether quantity and amount are copied.
 */
using QBTools.dto;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using QBTools.constants;

namespace QBTools.db
{
    class CatalogFilter
    {
        /// <summary>
        /// Results follow the database row order. A returned id with no entry in catalogData adds
        /// null, because a Hashtable lookup of a missing key yields null.
        /// </summary>
        public List<CatalogItemDto> buildList(string catalog, string itemid, Hashtable catalogData)
        {
            List<CatalogItemDto> dtos = new List<CatalogItemDto>();
            List<long> results = searchByItemId(catalog, itemid);
            foreach (long id in results)
            {
                dtos.Add((CatalogItemDto)catalogData[id]);
            }
            return dtos;
        }

        public List<ExportCatalogItemDto> buildAllSelectedList(Hashtable catalogs, string inventoryAsset, string accountSales,
            bool removeItemFromDescription, bool addSizeToName, bool addColorToName, bool addCatalogNameToName)
        {
            List<ExportCatalogItemDto> rows = new List<ExportCatalogItemDto>();
            
            // Catalogs and their items come out in Hashtable enumeration order, which is
            // unspecified, so callers should not rely on row order.
            foreach (string catalogName in catalogs.Keys)
            {
                ICollection values = ((Hashtable)catalogs[catalogName]).Values;
                foreach (CatalogItemDto dto in values)
                {
                    if (dto.Export)
                    {
                        ExportCatalogItemDto toAdd = new ExportCatalogItemDto();
                        toAdd.Export_Id = dto.Id;
                        string itemid = dto.ItemId;
                        // The export name is the item id plus optional suffixes in a fixed order:
                        // color, then size, then catalog name. Example: ItemId A100, Color Red,
                        // Size L and catalog Spring, with all flags on, give "A100 Red L -
                        // Spring".
                        if(addColorToName){
                            itemid = itemid + " " + dto.Color;
                        }
                        if (addSizeToName)
                        {
                            itemid = itemid + " " + dto.Size;
                        } 
                        if(addCatalogNameToName){
                            itemid = itemid + " - " + catalogName;
                        }
                        toAdd.Export_name = itemid;
                        // removeItemId drops everything up to the first space, so "A100 Blue
                        // shirt" becomes "Blue shirt". A description with no space is kept whole.
                        if (removeItemFromDescription)
                        {
                            toAdd.Export_description = QBUtil.removeItemId(dto.Description);
                        }
                        else
                        {
                            toAdd.Export_description = dto.Description;
                        }
                        toAdd.Export_mill_price = dto.MillPrice;
                        toAdd.Export_price = dto.YourPrice;
                        // Every row gets the same type and account strings that the caller passed
                        // in.
                        toAdd.Export_type = inventoryAsset;
                        toAdd.Export_account = accountSales;
                        rows.Add(toAdd);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Same as buildAllSelectedList, but also copies the item's Export_qty and Export_amount.
        /// Any change to how the name or description is built must be made in both methods.
        /// </summary>
        public List<ExportCatalogItemDto> buildAllSelectedListWithQtyAndAmount(Hashtable catalogs, string inventoryAsset,
            string accountSales, bool removeItemFromDescription, bool addSizeToName, bool addColorToName, bool addCatalogNameToName)
        {
            List<ExportCatalogItemDto> rows = new List<ExportCatalogItemDto>();

            foreach (string catalogName in catalogs.Keys)
            {
                ICollection values = ((Hashtable)catalogs[catalogName]).Values;
                foreach (CatalogItemDto dto in values)
                {
                    if (dto.Export)
                    {
                        ExportCatalogItemDto toAdd = new ExportCatalogItemDto();
                        toAdd.Export_Id = dto.Id;
                        string itemid = dto.ItemId;
                        if (addColorToName)
                        {
                            itemid = itemid + " " + dto.Color;
                        }
                        if (addSizeToName)
                        {
                            itemid = itemid + " " + dto.Size;
                        }
                        if (addCatalogNameToName)
                        {
                            itemid = itemid + " - " + catalogName;
                        }
                        toAdd.Export_name = itemid;
                        if (removeItemFromDescription)
                        {
                            toAdd.Export_description = QBUtil.removeItemId(dto.Description);
                        }
                        else
                        {
                            toAdd.Export_description = dto.Description;
                        }
                        toAdd.Export_mill_price = dto.MillPrice;
                        toAdd.Export_price = dto.YourPrice;
                        toAdd.Export_type = inventoryAsset;
                        toAdd.Export_account = accountSales;
                        toAdd.Export_amount = dto.Export_amount;
                        toAdd.Export_qty = dto.Export_qty;
                        rows.Add(toAdd);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Opens a fresh connection on each call and closes it in finally, even when the query
        /// throws. The catalog argument is used as the table name.
        /// </summary>
        private List<long> searchByItemId(string catalog, string itemid)
        {
            List<long> dbIds = new List<long>();
            MyConn my = new MyConn();
            MySqlConnection conn = my.connect();
            MySqlCommand command = conn.CreateCommand();
            command.CommandText = "select id from " + catalog + " where description like @itemid";
            // Prefix match: itemid "A1" becomes the pattern "A1%", which matches any description
            // starting with A1, including A10 and "A1 Red".
            command.Parameters.AddWithValue("@itemid", itemid + "%");
            try
            {
                conn.Open();
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    dbIds.Add(reader.GetInt64("id"));
                }
            }
            finally
            {
                conn.Close();
            }
            return dbIds;
        }
    }
}
