/*
 * Writes a tab-separated inventory item import file. The constructor opens the file at the given
 * path, overwriting it, and writes the !INVITEM header line. write then adds one INVITEM line per
 * export row and closes the stream, so each instance takes a single write call. Account names and
 * tax settings come from the constructor and apply to every row.
 */
using QBTools.constants;
using QBTools.dto;
using QBTools.util;
using System;
using System.Collections.Generic;
using System.IO;

namespace QBTools.io
{
    class IIFFileWriter
    {
        private const string TAB = "\t";
        private const string NL = "\n";
        private string inventoryAsset;
        private string incomeAccount;
        private string cogs;
        private string tax;
        private bool isTaxable;
        private StreamWriter sw;

        public IIFFileWriter(string path, string incomeAccount, string inventoryAsset, string cogs, string tax, bool isTaxable)
        {
            this.inventoryAsset = inventoryAsset;
            this.incomeAccount = incomeAccount;
            this.cogs = cogs;
            this.tax = tax;
            this.isTaxable = isTaxable;
            sw = new StreamWriter(path);
            writeInventoryAddHeader();
        }

        private void writeInventoryAddHeader()
        {
            sw.WriteLine("!INVITEM" + TAB + "NAME" + TAB + "REFNUM" + TAB + "TIMESTAMP" + TAB + "INVITEMTYPE" + TAB + "DESC" + TAB + "PURCHASEDESC" + TAB
                + "ACCNT" + TAB + "ASSETACCNT" + TAB + "COGSACCNT" + TAB + "QNTY" + TAB + "QNTY" + TAB + "PRICE" + TAB + "COST" + TAB + "TAXABLE"
                + TAB + "SALESTAXCODE" + TAB + "PAYMETH" + TAB + "TAXVEND" + TAB + "PREFVEND" + TAB + "REORDERPOINT" + TAB + "EXTRA" + TAB
                + "CUSTFLD1" + TAB + "CUSTFLD2" + TAB + "CUSTFLD3" + TAB + "CUSTFLD4" + TAB + "CUSTFLD5" + TAB + "DEP_TYPE" + TAB + "ISPASSEDTHRU" + TAB
                + "HIDDEN" + TAB + "DELCOUNT" + TAB + "USEID" + TAB + "ISNEW" + TAB + "PO_NUM" + TAB + "SERIALNUM" + TAB + "WARRANTY" + TAB
                + "LOCATION" + TAB + "VENDOR" + TAB + "ASSETDESC" + TAB + "SALEDATE" + TAB + "SALEEXPENSE" + TAB + "NOTES" + TAB + "ASSETNUM" + TAB
                + "COSTBASIS" + TAB + "ACCUMDEPR" + TAB + "UNRECBASIS" + TAB + "PURCHASEDATE");
        }

        public void write(List<ExportCatalogItemDto> exportItemsList)
        {
            foreach (ExportCatalogItemDto e in exportItemsList)
            {
                // NAME and REFNUM both get Export_name, and DESC and PURCHASEDESC both get the
                // description. Both QNTY columns are 0. PRICE is Export_price and COST is the mill
                // price, both formatted through MoneyFormat.
                string txt = "INVITEM" + TAB
                    + e.Export_name + TAB
                    + e.Export_name + TAB
                    + "12/12/2011" + TAB
                    + "INVENTORY" + TAB
                    + e.Export_description + TAB
                    + e.Export_description + TAB
                    + incomeAccount + TAB
                    + inventoryAsset + TAB
                    + cogs + TAB
                    + "0" + TAB + "0" + TAB
                    + MoneyFormat.format(e.Export_price) + TAB
                    + MoneyFormat.format(e.Export_mill_price) + TAB;
                // Fills the TAXABLE and SALESTAXCODE columns. Taxable rows get Y and the
                // constructor's tax code, and all other rows get N and the fixed code Non.
                if (isTaxable)
                {
                    txt += "Y" + TAB;
                    txt += tax + TAB;
                }
                else
                {
                    txt += "N" + TAB;
                    txt += "Non" + TAB;
                }
                // Empty cells pad out the remaining header columns so that each row lines up with
                // the header.
                txt += TAB + TAB + TAB + TAB + TAB + TAB + TAB + TAB + TAB + TAB
                    + TAB + TAB + TAB + TAB + TAB + TAB + TAB + TAB + TAB + TAB
                    + TAB + TAB + TAB + TAB + TAB + TAB + TAB;
                write(txt + NL);
            }
            // Closing flushes the buffered output, and the stream cannot be written to after this.
            sw.Close();
        }

        /// <summary>
        /// A failed write is reported on the console and swallowed, so the loop carries on with the
        /// next row. A console line is also printed on every call.
        /// </summary>
        private void write(string str)
        {
            try
            {
                sw.Write(str);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e.Message);
            }
            finally
            {
                Console.WriteLine("Executing finally block.");
            }

        }
    }
}
