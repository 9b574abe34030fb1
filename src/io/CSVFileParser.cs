/*
 * Reads a comma-separated contact export into ContactDto objects. The constructor opens the file,
 * and parseCSV reads it to the end and closes the reader in finally. Each instance can therefore
 * be parsed only once, because a second call reads from a closed reader and throws.
 */
using System;
using System.Collections.Generic;
using QBTools.dto;
using System.IO;

namespace QBTools.io
{
    class CSVFileParser
    {
        private TextReader tr = null;
        private StreamWriter sw = null;

        public CSVFileParser(string file)
        {
            tr = new StreamReader(file);
        }

        public List<ContactDto> parseCSV()
        {
            List<ContactDto> csvDTOList = new List<ContactDto>();
            try
            {
                string line;
                int i = 0;
                while ((line = tr.ReadLine()) != null )
                {
                    
                    string[] fields = line.Split(',');
                    // Skips the first line as a header, and skips any line that splits into fewer
                    // than 78 pieces.
                    if (i > 0 && fields.Length > 77)
                    {
                        ContactDto csvDTO = new ContactDto();
                        csvDTO.Company_name = removeQuote(fields[5]);
                        // The customer name joins fields 1 and 3 with a space, so a blank field
                        // leaves a stray space.
                        csvDTO.Customer_name = removeQuote(fields[1]) + " " + removeQuote(fields[3]);
                        // Bill_to and Ship_to are built from the same fields 8, 11, 12 and 13, so
                        // both hold the same address.
                        csvDTO.Bill_to = removeQuote(fields[8]) + " " + removeQuote(fields[11]) + " " + removeQuote(fields[12]) + " " + removeQuote(fields[13]);
                        csvDTO.Ship_to = removeQuote(fields[8]) + " " + removeQuote(fields[11]) + " " + removeQuote(fields[12]) + " " + removeQuote(fields[13]);
                        csvDTO.Phone = removeQuote(fields[37]);
                        csvDTO.Alt_aphone = removeQuote(fields[40]);
                        csvDTO.Fax = removeQuote(fields[30]);
                        // Email and Cc both take field 57.
                        csvDTO.Email = removeQuote(fields[57]);
                        csvDTO.Cc = removeQuote(fields[57]);
                        csvDTOList.Add(csvDTO);
                    }
                    i++;
                }
            }
            finally
            {
                tr.Close();
            }
            return csvDTOList;
        }

        /// <summary>
        /// Strips the quotes of a quoted field of any length; an empty quoted field "" becomes
        /// empty, and an unquoted field is kept as it is.
        /// </summary>
        private string removeQuote(string str)
        {
            if (str.Length > 1 && str.StartsWith("\"") && str.EndsWith("\""))
            {
                return str.Substring(1, str.Length - 2);
            }
            return str;
        }
    }
}
