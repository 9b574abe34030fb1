/*
 * Reads catalog data from MySQL: the names of all catalogs listed in qb_buddy_catalog, and the
 * items of one named catalog table, turned into CatalogItemDto lookups keyed by id. Each method
 * opens its own connection from the shared MyConn.
 */
using System;
using System.Text;
using QBTools.db;
using MySql.Data.MySqlClient;
using QBTools.dto;
using System.Collections;

namespace QBTools.parser
{
    internal class CatalogParser
    {
        private MyConn myConn;

        public CatalogParser() {
            myConn = new MyConn();
        }

        //get # of catalogs
        public int getAllCatalogsCount() {
            // Stays -1 when the connection cannot be opened, which getAllCatalogs treats as
            // failure.
            int result = -1;

            MySqlConnection myConnection = myConn.connect();
            MySqlCommand command = myConnection.CreateCommand();
            command.CommandText = "select count(catalog_id) from qb_buddy_catalog";

            try
            {
                myConnection.Open();
            }
            catch (Exception)
            {
                return result;
            }

            MySqlDataReader dr = command.ExecuteReader();
            while (dr.Read())
            { 
                // count() yields a single row, so this runs once.
                result = dr.GetInt16(0);
            }                        
                        
            myConnection.Close();

            return result;        
        }


         //get all catalogs in qb_buddy
        public String[] getAllCatalogs() {

            // The count sizes the array before the names are read in a second query; a -1 from a
            // failed open makes this method return null.
            int cat_count = getAllCatalogsCount();

            if (cat_count < 0)
            {
                return null;
            }

            String[] result = new String[cat_count];

            MySqlConnection myConnection = myConn.connect();
            MySqlCommand command = myConnection.CreateCommand();
            command.CommandText = "select * from qb_buddy_catalog";

            myConnection.Open();

            MySqlDataReader dr = command.ExecuteReader();

            int iCount = 0;
            while (dr.Read())
            {
                String curCatalog = dr.GetString("catalog_name");
                result[iCount] = curCatalog;

                iCount++;
            }                        
                        
            myConnection.Close();

            return result;        
        
        }

        /// <summary>
        /// Returns a two-element array: [0] maps id to CatalogItemDto, and [1] maps id to a
        /// separate copy with the same values, so one set can be changed while the other keeps the
        /// prices as read. Hashtable keeps no order, so the query's description ordering does not
        /// carry into the result.
        /// </summary>
        public Object[] buildCatalog(String catalog)
        {
            Object[] result = new Object[2];//list of catalogitems, hastablelookup
            
            Hashtable catList = new Hashtable();
            Hashtable catHash = new Hashtable();

            MySqlConnection myConnection = myConn.connect();
            MySqlCommand command = myConnection.CreateCommand();
            // A table name cannot be passed as a parameter, so it is wrapped in backticks with any
            // backtick inside doubled, which keeps the name a single identifier.
            command.CommandText = "select * from `" + catalog.Replace("`", "``") + "` order by description desc";
            
            try
            {
                myConnection.Open();
      
                MySqlDataReader dr = command.ExecuteReader();            

                while (dr.Read())
                {
                    CatalogItemDto item = new CatalogItemDto();
                               
                    long itemId = dr.GetInt64("id");
                    float price = dr.GetFloat("price");
                             

                    item.Id = itemId;                
                    String description = dr.GetString("description");
                
                    // Descriptions are split on single spaces: the first word is the item id, the
                    // second-to-last the colour and the last the size, so each description needs
                    // at least two words. Example: "A100 Classic Tee Red XL" gives item A100,
                    // colour Red and size XL.
                    String[] nameComps = description.Split(' ');
                    item.Color = nameComps[nameComps.Length - 2];
                    item.ItemId = nameComps[0];
                    item.Size = nameComps[nameComps.Length - 1];                    
                    item.Description = description;
                    item.Catalog = catalog;

                    item.MillPrice = price;
                    item.YourPrice = item.MillPrice;


                    //second hash
                    CatalogItemDto item2  = new CatalogItemDto();
                    item2.Id = itemId;
                    item2.Color = nameComps[nameComps.Length - 2];
                    item2.ItemId = nameComps[0];
                    item2.Size = nameComps[nameComps.Length - 1];                    
                    item2.Description = description;
                    item2.Catalog = catalog;
                    //old price
                    item2.MillPrice = price;
                    item2.YourPrice = item.MillPrice;
                    // Hashtable.Add throws on a duplicate key, so two rows with the same id abort
                    // the build; the finally block still closes the connection.
                    catHash.Add(item.Id, item2);

                    catList.Add(item.Id, item);

                }                                    
            }
            finally
            {
                myConnection.Close();
            }

            result[0] = catList;
            result[1] = catHash;

            return result;
        }
    }
}
