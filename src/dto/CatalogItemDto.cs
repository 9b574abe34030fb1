/*
 * Holds one catalog item: the values parsed from a catalog table row plus export settings (flag,
 * quantity, amount and customer). CatalogParser.buildCatalog fills the id, item code, size,
 * colour, description, catalog name and both prices, and leaves the export fields at their
 * defaults.
 */
using System;

namespace QBTools.dto
{
    class CatalogItemDto
    {

        /// <summary>
        /// Primary key from the catalog table's id column; CatalogParser also uses it as the
        /// hashtable key.
        /// </summary>
        private long id;

        private bool export;

        private String catalog;//catalog table name

 

        private int export_qty;

        private String itemId;

        private String size;

        private String color;

        private String description;

        /// <summary>
        /// Set by CatalogParser.buildCatalog to the row's price column.
        /// </summary>
        private float millPrice;

        /// <summary>
        /// Starts equal to millPrice when built by CatalogParser.buildCatalog. Because it is kept
        /// separately, changing it leaves the value read from the table untouched.
        /// </summary>
        private float yourPrice;

        private float export_amount; //sales amount based on export_qty and yourPrice

        private String export_customerName ; // customer this item is exported to
       

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public bool Export
        {
            get { return export; }
            set { export = value; }
        }

        public String Catalog
        {
            get { return catalog; }
            set { catalog = value; }
        }

        

        public int Export_qty
        {
            get { return export_qty; }
            set { export_qty = value; }
        }

        public String ItemId
        {
            get { return itemId; }
            set { itemId = value; }
        }

        public String Size
        {
            get { return size; }
            set { size = value; }
        }

        public String Color
        {
            get { return color; }
            set { color = value; }
        }
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        public float MillPrice
        {
            get { return millPrice; }
            set { millPrice = value; }
        }

        public float YourPrice
        {
            get { return yourPrice; }
            set { yourPrice = value; }
        }

        public float Export_amount
        {
            get { return export_amount; }
            set { export_amount = value; }
        }

        public String Export_customerName
        {
            get { return export_customerName; }
            set { export_customerName = value; }
        }

        public CatalogItemDto()
        {
        }

    }
}
