/*
 * Dispatches a command-line verb to the catalog, export, order, company and contact classes, and
 * returns 0 on success or 1 after printing a message or the usage text. Main matches the first
 * argument together with the argument count, and any mismatch falls through to the usage text.
 * Catalog commands go through knownCatalog, which loads the static Catalogs.CATALOGS. They then
 * build the item table with CatalogParser, mark picks with select and hand the result to
 * CatalogFilter and a writer. Export settings are read from appSettings on each use, not cached.
 */
using QBTools.constants;
using QBTools.db;
using QBTools.dto;
using QBTools.io;
using QBTools.parser;
using QBTools.util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;

namespace QBTools
{
    /// <summary>
    /// The start: reads a command and runs the classes that do its job. The export options come
    /// from the appSettings of QBTools.exe.config.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Printed when the verb or argument count matches no branch, and by order and
        /// export-contacts when an argument is malformed; Main then returns 1.
        /// </summary>
        private const string USAGE = "usage: QBTools.exe catalogs\n"
            + "       QBTools.exe items CATALOG [ITEMID]\n"
            + "       QBTools.exe export-items FILE CATALOG ITEMID...\n"
            + "       QBTools.exe order CATALOG ITEMID=QTY...\n"
            + "       QBTools.exe company [NAME ADDRESS1 ADDRESS2 EMAIL COUNTRY]\n"
            + "       QBTools.exe contacts FILE.ldif\n"
            + "       QBTools.exe export-contacts FILE INPUT.ldif|INPUT.csv...";

        public static int Main(string[] args)
        {
            // No arguments gives an empty command, which matches no branch and ends in the usage
            // text.
            string command = args.Length > 0 ? args[0] : "";
            if (command == "catalogs" && args.Length == 1)
            {
                if (!loadCatalogs())
                {
                    return 1;
                }
                foreach (String catalog in Catalogs.CATALOGS)
                {
                    Console.WriteLine(catalog);
                }
                return 0;
            }
            if (command == "items" && (args.Length == 2 || args.Length == 3))
            {
                if (!knownCatalog(args[1]))
                {
                    return 1;
                }
                // Element 0 of buildCatalog's result is the item table; with no item id all its
                // Values are printed, in Hashtable order.
                Hashtable items = (Hashtable)new CatalogParser().buildCatalog(args[1])[0];
                ICollection found = items.Values;
                if (args.Length == 3)
                {
                    // With an item id only what buildList returns is printed; the tests show A10
                    // matching both A100 and A101.
                    found = new CatalogFilter().buildList(args[1], args[2], items);
                }
                foreach (CatalogItemDto item in found)
                {
                    Console.WriteLine(item.ItemId + "\t" + item.Color + "\t" + item.Size + "\t"
                        + MoneyFormat.format(item.YourPrice) + "\t" + item.Description);
                }
                return 0;
            }
            if (command == "export-items" && args.Length > 3)
            {
                // The file name is checked first, so a bad name is reported before the database is
                // touched and nothing is written.
                if (!validFile(args[1]) || !knownCatalog(args[2]))
                {
                    return 1;
                }
                // select with withQty false cannot return null, so no check is needed; its items
                // are marked for export with quantity 0.
                List<ExportCatalogItemDto> rows = new CatalogFilter().buildAllSelectedList(select(args[2], args, 3, false),
                    setting("inventoryAssetAccount"), setting("incomeAccount"), removeItemFromDescription(),
                    flag("addSizeToName"), flag("addColorToName"), flag("addCatalogNameToName"));
                // Every flag call uses Boolean.Parse, so a missing or non-boolean setting throws
                // before the file is written.
                new IIFFileWriter(args[1], setting("incomeAccount"), setting("inventoryAssetAccount"), setting("cogsAccount"),
                    setting("salesTaxCode"), flag("taxable")).write(rows);
                Console.WriteLine(rows.Count + " items written to " + args[1]);
                return 0;
            }
            if (command == "order" && args.Length > 2)
            {
                if (!knownCatalog(args[1]))
                {
                    return 1;
                }
                // select returns null when an argument lacks =QTY or its quantity is not an
                // integer; negative quantities pass, as with the test's B200=-3.
                Hashtable catalogs = select(args[1], args, 2, true);
                if (catalogs == null)
                {
                    Console.WriteLine(USAGE);
                    return 1;
                }
                List<ExportCatalogItemDto> rows = new CatalogFilter().buildAllSelectedListWithQtyAndAmount(catalogs,
                    setting("inventoryAssetAccount"), setting("incomeAccount"), removeItemFromDescription(),
                    flag("addSizeToName"), flag("addColorToName"), flag("addCatalogNameToName"));
                foreach (ExportCatalogItemDto row in rows)
                {
                    Console.WriteLine(row.Export_name + "\t" + row.Export_qty + "\t" + MoneyFormat.format(row.Export_price)
                        + "\t" + MoneyFormat.format(row.Export_amount));
                }
                // totals[0] is the quantity sum and totals[1] must be a boxed float for the cast;
                // for A100=2 at 12.50 and B200=-3 at 4.25 the test expects -1 and 25.00 - 12.75 =
                // 12.25.
                Object[] totals = POUtil.calculateTtlQtyAndCost(catalogs);
                Console.WriteLine("Total quantity: " + totals[0] + "\tTotal amount: " + MoneyFormat.format((float)totals[1]));
                return 0;
            }
            if (command == "company" && (args.Length == 1 || args.Length == 6))
            {
                int productKey;
                // The key persists through ProductFileRW; the first run draws a non-negative int
                // from Random.Next and stores it, and later runs reuse it.
                if (ProductFileRW.exists())
                {
                    productKey = ProductFileRW.readProductKey();
                }
                else
                {
                    productKey = new Random().Next();
                    ProductFileRW.writeFile(productKey);
                }
                CompanyDao dao = new CompanyDao();
                if (args.Length == 6)
                {
                    // The count is the rows changed; 0 means no row has this key, which is
                    // reported but still exits 0, as the company test sees before it inserts the
                    // row.
                    int updated = dao.updateCompanyData(productKey, args[1], args[2], args[3], args[4], args[5]);
                    Console.WriteLine(updated > 0 ? "Saved the company record of product key " + productKey + "."
                        : "No company record has product key " + productKey + "; nothing was saved.");
                    return 0;
                }
                CompanyDto company = dao.getCompanyData(productKey);
                Console.WriteLine("Product key: " + productKey);
                Console.WriteLine("Company: " + company.Company_name);
                Console.WriteLine("Address 1: " + company.Address1);
                Console.WriteLine("Address 2: " + company.Address2);
                Console.WriteLine("Email: " + company.Email);
                Console.WriteLine("Country: " + company.Country);
                return 0;
            }
            if (command == "contacts" && args.Length == 2)
            {
                new LDIFFileRW(args[1]).show();
                return 0;
            }
            if (command == "export-contacts" && args.Length > 2)
            {
                if (!validFile(args[1]))
                {
                    return 1;
                }
                // Keyed by input path, so a path given twice replaces its earlier list and is
                // exported once.
                Hashtable contacts = new Hashtable();
                for (int i = 2; i < args.Length; i++)
                {
                    List<ContactDto> list;
                    // The extension check ignores case; any other extension stops with the usage
                    // text before the output file is written.
                    if (args[i].ToLower().EndsWith(".ldif"))
                    {
                        list = new LDIFFileRW(args[i]).parseFile();
                    }
                    else if (args[i].ToLower().EndsWith(".csv"))
                    {
                        list = new CSVFileParser(args[i]).parseCSV();
                    }
                    else
                    {
                        Console.WriteLine(USAGE);
                        return 1;
                    }
                    // Each parsed contact is marked for export; there is no way to leave one out.
                    foreach (ContactDto contact in list)
                    {
                        contact.Export = true;
                    }
                    contacts[args[i]] = list;
                }
                List<ContactExportDto> exportList = new ContactsParser().buildExportList(contacts);
                // The customer file takes the same taxable flag and sales tax code as items, which
                // the tests see as Y and Tax.
                new LDIFFileRW().write(exportList, args[1], flag("taxable"), setting("salesTaxCode"));
                Console.WriteLine(exportList.Count + " contacts written to " + args[1]);
                return 0;
            }
            Console.WriteLine(USAGE);
            return 1;
        }

        private static string setting(string key)
        {
            // A key absent from appSettings gives null.
            return ConfigurationManager.AppSettings[key];
        }

        private static bool flag(string key)
        {
            // Boolean.Parse accepts true or false in any letter case and throws on null or any
            // other text.
            return Boolean.Parse(setting(key));
        }

        /// <summary>
        /// The item id stays in the description when the setting includeItemInDescription is true.
        /// </summary>
        private static bool removeItemFromDescription()
        {
            // Only the negation of includeItemInDescription leaves this method; the QB instance is
            // local to the call.
            QB qb = new QB();
            qb.INCLUDE_ITEM_IN_DESCRIPTION = flag("includeItemInDescription");
            return !qb.INCLUDE_ITEM_IN_DESCRIPTION;
        }

        private static bool loadCatalogs()
        {
            // Reloaded on each call; a null result counts as an unreachable database, which the
            // offline test expects to end in exit 1.
            Catalogs.CATALOGS = new CatalogParser().getAllCatalogs();
            if (Catalogs.CATALOGS == null)
            {
                Console.WriteLine("The catalog database can't be reached.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the names of qb_buddy_catalog are let through, as the name becomes a table name in
        /// the SQL.
        /// </summary>
        private static bool knownCatalog(string catalog)
        {
            if (!loadCatalogs())
            {
                return false;
            }
            // Array.IndexOf compares strings exactly, so the name must match in letter case too.
            if (Array.IndexOf(Catalogs.CATALOGS, catalog) < 0)
            {
                Console.WriteLine("No catalog is named " + catalog + ".");
                return false;
            }
            return true;
        }

        private static bool validFile(string file)
        {
            // Per the tests, names with ':' or '/' are refused while a plain or even an empty name
            // passes.
            if (XmlFormat.InvalidFile(file))
            {
                Console.WriteLine("Not a file name: " + file);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marks for export the items that buildList finds for each of args[first..]: an item id,
        /// or with quantities ITEMID=QTY, which sets Export_qty and Export_amount = QTY x YourPrice.
        /// Returns {catalog name -> items}, or null when a quantity is missing or not a number.
        /// </summary>
        private static Hashtable select(string catalog, string[] args, int first, bool withQty)
        {
            // A fresh item table is built on each call, and the marks set below live in it and
            // reach the caller only through the returned table.
            Hashtable items = (Hashtable)new CatalogParser().buildCatalog(catalog)[0];
            CatalogFilter filter = new CatalogFilter();
            for (int i = first; i < args.Length; i++)
            {
                string itemId = args[i];
                int qty = 0;
                if (withQty)
                {
                    // LastIndexOf keeps any earlier '=' in the id: "A=B=3" selects id "A=B" with
                    // quantity 3.
                    int at = itemId.LastIndexOf('=');
                    if (at < 0 || !Int32.TryParse(itemId.Substring(at + 1), out qty))
                    {
                        return null;
                    }
                    itemId = itemId.Substring(0, at);
                }
                // Every item buildList returns gets the same quantity, and a later argument
                // hitting the same item overwrites it: "A100=2 A100=5" leaves 5.
                foreach (CatalogItemDto item in filter.buildList(catalog, itemId, items))
                {
                    item.Export = true;
                    item.Export_qty = qty;
                    // B200=-3 at 4.25 gives -12.75, printed as (12.75); without quantities qty
                    // stays 0 and so does the amount.
                    item.Export_amount = qty * item.YourPrice;
                }
            }
            // Callers take a table of catalog name to item table; here it holds only the one
            // catalog.
            Hashtable catalogs = new Hashtable();
            catalogs.Add(catalog, items);
            return catalogs;
        }
    }
}
