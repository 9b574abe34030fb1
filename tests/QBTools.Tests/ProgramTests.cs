/*
 * Integration tests that run Program.Main against a live MariaDB reached through MyConn. xUnit
 * builds a new instance per test and calls Dispose after it, so each test gets a fresh three-item
 * catalog table. The table is also registered in qb_buddy_catalog so knownCatalog accepts it. Most
 * tests capture console output in-process with run; the company test starts the exe as a separate
 * process, and the offline test runs it in its own AppDomain. Parallel runs are disabled because
 * tests share this table, Console.Out and files on disk.
 */
using MySql.Data.MySqlClient;
using QBTools.db;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QBTools.Tests
{
    /// <summary>
    /// Runs each command of QBTools.exe against MariaDB, on a catalog table of the test's own.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private const string CATALOG = "qbtools_test";

        public ProgramTests()
        {
            // Dropping first means a table left by a run that never reached Dispose does not make
            // CREATE fail.
            sql("DROP TABLE IF EXISTS " + CATALOG);
            sql("CREATE TABLE " + CATALOG + " (id BIGINT PRIMARY KEY, description VARCHAR(255) NOT NULL, price FLOAT NOT NULL)");
            // Descriptions start with the item id and end with color and size, which the items
            // test reads back as separate fields; the prices 12.5, 13.75 and 4.25 drive the money
            // assertions.
            sql("INSERT INTO " + CATALOG + " VALUES (1, 'A100 Polo Shirt Red XL', 12.5), (2, 'A101 Polo Shirt Blue M', 13.75), (3, 'B200 Cap White S', 4.25)");
            // Without this row knownCatalog would refuse the test table.
            sql("INSERT INTO qb_buddy_catalog (catalog_name) VALUES (@value)", CATALOG);
        }

        public void Dispose()
        {
            sql("DELETE FROM qb_buddy_catalog WHERE catalog_name = @value", CATALOG);
            sql("DROP TABLE " + CATALOG);
        }

        internal static long sql(string text, object value = null)
        {
            MySqlConnection conn = new MyConn().connect();
            MySqlCommand command = conn.CreateCommand();
            command.CommandText = text;
            command.Parameters.AddWithValue("@value", value);
            conn.Open();
            try
            {
                // Returns the affected row count; the connection is closed in finally even if the
                // statement throws.
                return command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Runs Program.Main in this process and returns what it printed.
        /// </summary>
        internal static string run(int exitCode, params string[] args)
        {
            // The original writer is restored in finally, so a failed exit-code assertion does not
            // leave later output going into this buffer.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(exitCode, Program.Main(args));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void CatalogsListsTheCatalogsOfTheDatabase()
        {
            // Lines are trimmed because WriteLine may end them with \r\n.
            Assert.Contains(CATALOG, run(0, "catalogs").Split('\n').Select(line => line.Trim()));
        }

        [Fact]
        public void ItemsListsTheItemsOfACatalog()
        {
            string all = run(0, "items", CATALOG);
            // Three seeded rows give three lines once the trailing newline is trimmed.
            Assert.Equal(3, all.Trim().Split('\n').Length);
            Assert.Contains("B200\tWhite\tS\t4.25\tB200 Cap White S", all);
        }

        [Fact]
        public void ItemsWithAnItemIdListsTheItemsFoundForIt()
        {
            string found = run(0, "items", CATALOG, "A10");
            Assert.Contains("A100\tRed\tXL\t12.50\tA100 Polo Shirt Red XL", found);
            Assert.Contains("A101\tBlue\tM\t13.75\tA101 Polo Shirt Blue M", found);
            Assert.DoesNotContain("B200", found);
        }

        [Fact]
        public void ExportItemsWritesTheSelectedItemsToTheImportFile()
        {
            string file = CATALOG + ".iif";
            try
            {
                run(0, "export-items", file, CATALOG, "A100", "B200");
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("!INVITEM\tNAME\t", lines[0]);
                string[] row = lines.Single(line => line.StartsWith("INVITEM\tA100")).Split('\t');
                // The name joins id, color and size, while the description drops the leading id;
                // the account names, Y and Tax come from the test config.
                Assert.Equal(new[] { "A100 Red XL", "A100 Red XL", "12/12/2011", "INVENTORY", "Polo Shirt Red XL", "Polo Shirt Red XL",
                    "Sales", "Inventory Asset", "Cost of Goods Sold", "0", "0", "12.50", "12.50", "Y", "Tax" }, row.Skip(1).Take(15));
                Assert.Contains(lines, line => line.StartsWith("INVITEM\tB200 White S\t"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OrderPrintsEachRowAndTheTotals()
        {
            // 2 x 12.50 = 25.00; -3 x 4.25 = -12.75 is shown in parentheses; the totals are -1 and
            // 12.25.
            string output = run(0, "order", CATALOG, "A100=2", "B200=-3");
            Assert.Contains("A100 Red XL\t2\t12.50\t25.00", output);
            Assert.Contains("B200 White S\t-3\t4.25\t(12.75)", output);
            Assert.Contains("Total quantity: -1\tTotal amount: 12.25", output);
        }

        [Fact]
        public void CompanyKeepsTheProductKeyBesideTheExeAndSavesOnlyAnExistingRow()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            string productFile = Path.Combine(directory, "prd.txt");
            // Deleting prd.txt first makes the exe draw and store a new key.
            File.Delete(productFile);
            long key = 0;
            try
            {
                string refused = exe(directory, "company Acme \"1 Main St\" \"Suite 2\" info@acme.test Canada");
                // The key is read back from the file the exe wrote; if this fails it stays 0 and
                // the cleanup targets key 0.
                key = Int64.Parse(File.ReadAllText(productFile).Trim());
                Assert.Contains("No company record has product key " + key, refused);
                // Only after this row exists does the same command report Saved.
                sql("INSERT INTO qb_buddy_product (qb_buddy_key) VALUES (@value)", key);
                Assert.Contains("Saved", exe(directory, "company Acme \"1 Main St\" \"Suite 2\" info@acme.test Canada"));
                Assert.Contains("Product key: " + key + "\nCompany: Acme\nAddress 1: 1 Main St\nAddress 2: Suite 2\nEmail: info@acme.test\nCountry: Canada",
                    exe(directory, "company"));
            }
            finally
            {
                sql("DELETE FROM qb_buddy_product WHERE qb_buddy_key = @value", key);
                File.Delete(productFile);
            }
        }

        /// <summary>
        /// Runs QBTools.exe with Mono, as the README starts it, since the product key is kept beside
        /// the exe that runs.
        /// </summary>
        private static string exe(string directory, string arguments)
        {
            // Runs the built exe from the test output directory so its prd.txt lands where the
            // test looks; all arguments go as one quoted string.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(directory, "QBTools.exe") + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                // Output is read to the end before waiting; any non-zero exit fails the test,
                // while the refused update still exits 0.
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void StartRefusesAnUnknownCatalogAnInvalidFileNameAndWrongArguments()
        {
            Assert.Contains("No catalog is named nope", run(1, "items", "nope"));
            // The bad name is refused before any file is written, so out/items.iif must not exist.
            Assert.Contains("Not a file name: out/items.iif", run(1, "export-items", "out/items.iif", CATALOG, "A100"));
            Assert.False(File.Exists("out/items.iif"));
            // Without =QTY select returns null and Main prints the usage text.
            Assert.StartsWith("usage:", run(1, "order", CATALOG, "A100"));
        }

        [Fact]
        public void CatalogsSaysSoWhenTheDatabaseCannotBeReached()
        {
            string config = Path.GetTempFileName();
            // Port 1 in a copy of the config makes the connection fail, while the original config
            // stays untouched.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("SERVER=127.0.0.1;", "SERVER=127.0.0.1;PORT=1;"));
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = config;
            // ConfigurationManager reads the config of its own AppDomain, hence the new domain;
            // ExecuteAssembly returns Main's exit code.
            AppDomain offline = AppDomain.CreateDomain("offline", null, setup);
            try
            {
                Assert.Equal(1, offline.ExecuteAssembly(Path.Combine(setup.ApplicationBase, "QBTools.exe"), new[] { "catalogs" }));
            }
            finally
            {
                AppDomain.Unload(offline);
                File.Delete(config);
            }
        }
    }
}
