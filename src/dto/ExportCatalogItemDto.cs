/*
 * A plain mutable holder for one export row, filled by CatalogFilter and read by IIFFileWriter.
 * Its properties only get and set their backing fields and do no checking.
 */
namespace QBTools.dto
{
    class ExportCatalogItemDto
    {

        private long export_id;
        private string export_name;
        private string export_description;
        /// <summary>
        /// IIFFileWriter writes this to the PRICE column through MoneyFormat. CatalogFilter fills
        /// it from the item's YourPrice.
        /// </summary>
        private float export_price;
        /// <summary>
        /// Written to the COST column. CatalogFilter fills it from the item's MillPrice.
        /// </summary>
        private float export_mill_price;
        /// <summary>
        /// Carries the inventory asset string that CatalogFilter receives; export_account carries
        /// its sales account argument.
        /// </summary>
        private string export_type;
        private string export_account;
        /// <summary>
        /// CatalogFilter does not set this, so the rows it builds keep false.
        /// </summary>
        private bool export;
        /// <summary>
        /// Export_qty and Export_amount are set only by buildAllSelectedListWithQtyAndAmount;
        /// buildAllSelectedList leaves them at 0.
        /// </summary>
        private int export_qty;
        private float export_amount;

        public bool Export
        {
            get { return export; }
            set { export = value; }
        }
        public long Export_Id
        {
            get { return export_id; }
            set { export_id = value; }
        }
        public string Export_name
        {
            get { return export_name; }
            set { export_name = value; }
        }
        public string Export_description
        {
            get { return export_description; }
            set { export_description = value; }
        }
        public float Export_price
        {
            get { return export_price; }
            set { export_price = value; }
        }
        public int Export_qty
        {
            get { return export_qty; }
            set { export_qty = value; }
        }
        public float Export_mill_price
        {
            get { return export_mill_price; }
            set { export_mill_price = value; }
        }
        public string Export_type
        {
            get { return export_type; }
            set { export_type = value; }
        }
        public string Export_account
        {
            get { return export_account; }
            set { export_account = value; }
        }
        public float Export_amount
        {
            get { return export_amount; }
            set { export_amount = value; }
        }
    }
}
