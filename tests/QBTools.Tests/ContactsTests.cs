/*
 * Exercises contact reading and export by writing LDIF and CSV text to temp files. The tests read
 * these files through LDIFFileRW and CSVFileParser directly, or through Program.Main via
 * ProgramTests.run. The csv helper builds a 78-column quoted sheet, so each test places only the
 * columns it checks. The column positions asserted in the customer file tie the parsers' field
 * mapping to the export layout.
 */
using QBTools.dto;
using QBTools.io;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace QBTools.Tests
{
    public class ContactsTests
    {
        /// <summary>
        /// One contact whose dn carries the mail address, which the tests expect as its email; its
        /// street, city and postal code are expected joined with spaces.
        /// </summary>
        private const string LDIF = "version: 1\n"
            + "dn: cn=John Smith,mail=john@smith.test\n"
            + "cn: John Smith\n"
            + "telephoneNumber: 555-1000\n"
            + "mozillaHomeStreet: 12 Main St\n"
            + "mozillaHomeLocalityName: Springfield\n"
            + "mozillaHomePostalCode: K1A0B1\n";

        /// <summary>
        /// A spreadsheet export of a header and one contact, every field quoted, with the given
        /// values at their columns.
        /// </summary>
        private static string csv(params string[] columnsAndValues)
        {
            // Every column starts as an empty quoted field; arguments come as index/value pairs,
            // so csv("3", "Li") puts "Li" at column 3, and an odd count runs past the array.
            string[] fields = Enumerable.Repeat("\"\"", 78).ToArray();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                fields[int.Parse(columnsAndValues[i])] = "\"" + columnsAndValues[i + 1] + "\"";
            }
            // The first line is 78 quoted header names; the short-row test shows it is not
            // returned as a contact.
            return string.Join(",", Enumerable.Range(0, 78).Select(i => "\"Column " + i + "\"")) + "\n" + string.Join(",", fields) + "\n";
        }

        private static string write(string name, string text)
        {
            // Fixed names in the temp folder, so reruns overwrite these files and nothing deletes
            // them.
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ContactsShowsTheContactsOfAnAddressBook()
        {
            string output = ProgramTests.run(0, "contacts", write("show.ldif", LDIF));
            Assert.Contains("John Smith\njohn@smith.test\n", output.Replace("\r", ""));
            Assert.Contains("12 Main St Springfield K1A0B1", output);
        }

        [Fact]
        public void ExportContactsWritesLdifAndCsvContactsToTheCustomerFile()
        {
            // A bare name lands in the working directory; the finally block deletes it even when
            // an assertion fails.
            string file = "qbtools_test_customers.iif";
            try
            {
                ProgramTests.run(0, "export-contacts", file, write("export.ldif", LDIF),
                    write("export.csv", csv("1", "Ann", "3", "Lee", "5", "Lee Ltd", "8", "9 Oak Rd", "11", "Ottawa", "12", "Ontario", "13", "K2P1A1", "37", "555-3000", "57", "ann@lee.test")));
                string[] lines = File.ReadAllLines(file);
                // Header plus one row for each contact from the two inputs.
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("!CUST\tNAME\t", lines[0]);
                string[] ldif = lines.Single(line => line.StartsWith("CUST\tJohn Smith\t")).Split('\t');
                Assert.Equal("12 Main St Springfield K1A0B1", ldif[4]);
                Assert.Equal("555-1000", ldif[14]);
                Assert.Equal("john@smith.test", ldif[17]);
                Assert.Equal(new[] { "Y", "Tax" }, ldif.Skip(23).Take(2));
                string[] sheet = lines.Single(line => line.StartsWith("CUST\tLee Ltd\t")).Split('\t');
                Assert.Equal("9 Oak Rd Ottawa Ontario K2P1A1", sheet[9]);
                Assert.Equal("ann@lee.test", sheet[17]);
                // Columns 31 to 34 hold the company, the first name, an empty field and the last
                // name from CSV columns 5, 1 and 3.
                Assert.Equal(new[] { "Lee Ltd", "Ann", "", "Lee" }, sheet.Skip(31).Take(4));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LdifSkipsLinesBeforeTheFirstDnAndTakesNoEmailFromADnWithoutMail()
        {
            // The cn line before the first dn is ignored, so exactly one contact comes back.
            List<ContactDto> contacts = new LDIFFileRW(write("roe.ldif", "cn: Nobody\ndn: cn=Jane Roe\ncn: Jane Roe\n")).parseFile();
            Assert.Equal("Jane Roe", contacts.Single().Customer_name);
            Assert.Null(contacts[0].Email);
        }

        [Fact]
        public void CsvDropsShortRowsAndUnquotesFieldsOfAnyLength()
        {
            // The appended two-field row is too short and is dropped; an unset quoted column reads
            // as an empty string, not null.
            List<ContactDto> contacts = new CSVFileParser(write("short.csv", csv("3", "Li", "5", "X") + "\"Ann\",\"Lee\"\n")).parseCSV();
            Assert.Equal(" Li", contacts.Single().Customer_name);
            Assert.Equal("X", contacts[0].Company_name);
            Assert.Equal("", contacts[0].Phone);
        }
    }
}
