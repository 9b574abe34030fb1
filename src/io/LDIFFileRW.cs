/*
 * Converts address-book contacts between an LDIF export and a tab-separated customer import file.
 * Reading goes through parseFile, which walks the file line by line, starts a ContactDto at each
 * dn: line and fills it from the attribute lines that follow until the next dn:. Writing goes
 * through write, which emits the header row from writeHeader and then one CUST row per
 * ContactExportDto, each column aligned with that header. The reader is opened only by the file
 * constructor and the writer only by write, so an instance built without a file can only write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QBTools.dto;

namespace QBTools.io
{
    class LDIFFileRW
    {
        private const string TB = "\t";
        /// <summary>
        /// Ends each CUST row; the header line is ended by WriteLine instead.
        /// </summary>
        private const string NL = "\n";

        /// <summary>
        /// Opened by the file constructor and closed when parseFile finishes, so one instance can
        /// be parsed only once.
        /// </summary>
        private TextReader tr = null;
        /// <summary>
        /// Created anew by each write call and closed at its end; writeStr depends on it being
        /// open.
        /// </summary>
        private StreamWriter sw = null;

        public LDIFFileRW(string file)
        {
            tr = new StreamReader(file);
        }

        public LDIFFileRW()
        { }

        /// <summary>
        /// Parses the file and prints the main fields of each contact between dashed lines; it
        /// consumes the reader just as parseFile does.
        /// </summary>
        public void show()
        {
           List<ContactDto> l = parseFile();
           foreach (ContactDto contact in l)
           {
                Console.WriteLine("-------------------------");
                Console.WriteLine(contact.Company_name);
                Console.WriteLine(contact.Customer_name);
                Console.WriteLine(contact.Email);
                Console.WriteLine(contact.Alt_aphone);
                Console.WriteLine(contact.Cc);
                Console.WriteLine(contact.Fax);
                Console.WriteLine(contact.Bill_to);
                Console.WriteLine(contact.Ship_to);
                Console.WriteLine("-------------------------");
           }
        }

        /// <summary>
        /// Returns one ContactDto per dn: line, in file order. Lines before the first dn: are
        /// ignored, and input with no dn: lines gives an empty list. Each contact is added to the
        /// list as soon as its dn: line is seen, and later lines update that same object.
        /// </summary>
        public List<ContactDto> parseFile()
        {
            List<ContactDto> contacts = new List<ContactDto>();

            try
            {
                string line;
                ContactDto currentContact = null;
                // Collects the address parts of the current contact; it is reset at each dn: so
                // parts never carry over to the next contact.
                string address = "";

                while ((line = tr.ReadLine()) != null)
                {
                    if (line.StartsWith("dn:")) //company name
                    {
                        address = "";
                        currentContact = new ContactDto();

                        // Example: for a dn line "dn: cn=Acme Ltd,mail=" followed by the e-mail,
                        // the comma is at index 15, so the name is Substring(7, 8) = "Acme Ltd".
                        int index = line.IndexOf(',');
       
            
                        String companyName = "";
                        // ! sometimes dn isn't the company something weird like uuidXXXXX
                        if (index > 0)
                        {                            
                            // <dn:><space><cn:>
                            companyName = line.Substring(7,index - 7);
                        }

                        currentContact.Company_name = companyName;
                        
                        // Takes everything after "mail=" to the end of the line; a dn without
                        // "mail=" gives no e-mail.
                        currentContact.Email = line.IndexOf("mail=") < 0 ? null : line.Substring(line.IndexOf("mail=")+5);
                        contacts.Add(currentContact);
                    }

                    // Lines before the first dn: have no contact to fill and are skipped. The dn:
                    // line itself falls through the checks below, none of which match it.
                    if (currentContact == null)
                    {
                        continue;
                    }

                    // A cn: line also supplies the company name when the dn: gave an empty one, as
                    // for a dn without a comma.
                    if (line.StartsWith("cn:"))//customer name
                    {
                        currentContact.Customer_name = line.Substring(line.IndexOf("cn:")+3).Trim();

                        if (currentContact.Company_name == null || currentContact.Company_name.Trim().Equals(""))
                        {
                            currentContact.Company_name = currentContact.Customer_name;
                        }
                    }

                    // Phone, mobile, fax and second e-mail each take the trimmed text after their
                    // prefix; if an attribute appears twice in one entry, the later value wins.
                    if (line.StartsWith("telephoneNumber:"))//phone number
                    {
                        currentContact.Phone = line.Substring(line.IndexOf("telephoneNumber:")+16).Trim();
                    }

                    if (line.StartsWith("mobile:"))//mobile number
                    {
                        currentContact.Alt_aphone = line.Substring(line.IndexOf("mobile:")+7).Trim();
                    }

                    if (line.StartsWith("facsimiletelephonenumber:"))//fax number
                    {
                        currentContact.Fax = line.Substring(line.IndexOf("facsimiletelephonenumber:")+25).Trim();
                    }

                    if (line.StartsWith("mozillaSecondEmail:"))//second email
                    {
                       currentContact.Cc = line.Substring(line.IndexOf("mozillaSecondEmail:")+19).Trim();
                    }

                    // Address parts are appended in the order they appear in the file, each
                    // followed by a space except the postal code. A mozillaHomeStreet2: line does
                    // not match this prefix, because here the colon follows Street directly.
                    // Example: street S, city C and postal code P give "S C P".
                    if (line.StartsWith("mozillaHomeStreet:"))//address 1
                    {
                        address += line.Substring(line.IndexOf("mozillaHomeStreet:")+18).Trim() + " ";
                    }

                    if (line.StartsWith("mozillaHomeStreet2:"))//address 2
                    {
                        address += line.Substring(line.IndexOf("mozillaHomeStreet2:")+19).Trim() + " ";
                    }

                    if (line.StartsWith("mozillaHomeLocalityName:"))//city
                    {
                        address += line.Substring(line.IndexOf("mozillaHomeLocalityName:")+24).Trim() + " ";
                    }

                    if (line.StartsWith("mozillaHomeState:"))//province
                    {
                        address += line.Substring(line.IndexOf("mozillaHomeState:")+17).Trim() + " ";
                    }
                    if (line.StartsWith("mozillaHomePostalCode:"))//postal code
                    {
                        address += line.Substring(line.IndexOf("mozillaHomePostalCode:")+22).Trim();
                    }
                                   
                    // Bill-to and ship-to are reassigned after every line, so each ends up holding
                    // the full address once the entry's last line is read; an entry with no
                    // address lines gets an empty string.
                    currentContact.Bill_to = address;
                    currentContact.Ship_to = address;
                    
                }
            } finally {
                // Closes the reader even if parsing throws; the reader cannot be read again
                // afterwards.
                tr.Close();
            }

            return contacts;
        }

        /// <summary>
        /// Overwrites fileName with a header row and one CUST row per contact. The taxable flag
        /// becomes Y or N, and salesTaxId goes unchanged into every row's SALESTAXCODE column.
        /// </summary>
        public void write(List<ContactExportDto> contacts, String fileName, bool taxable, String salesTaxId)
        {
            String taxableString = (taxable?"Y":"N");
            
            sw = new StreamWriter(fileName);

            sw.WriteLine(writeHeader());


            Console.WriteLine("sie : " + contacts.Count);
            foreach(ContactExportDto contact in contacts)
            {
                // The customer name "First Last" is split at its first space into the first and
                // last name columns.
                String name = contact.Customer_name_export ?? "";
                // Example: "A B C" gives first name "A" and last name "B C". A name without a
                // space goes wholly into the first name with an empty last name, and a null name
                // gives two empty columns.
                int space = name.IndexOf(' ');
                
                // Each TB ends one column, so the values must keep the same order and count as
                // writeHeader's names; inserting or dropping a TB shifts every later value into
                // the wrong column. TIMESTAMP gets the same literal in every row, and the company
                // name fills both NAME and COMPANYNAME.
                String qbLine =
                //customer/client rows     
                "CUST" + TB +
                contact.Company_name_export + TB + //CUST NAME
                "" + TB + //REFNUM    
                "00000987" + TB +//TIMESTAMP    
                contact.Bill_to_export + TB +//BILL
                "" + TB +
                "" + TB +
                "" + TB +
                "" + TB +
                contact.Ship_to_export + TB+ //could be a different address
                "" + TB +
                "" + TB +
                "" + TB +
                "" + TB +
                contact.Phone_export + TB +
                contact.Alt_aphone_export + TB +
                contact.Fax_export + TB +
                contact.Email_export + TB +//email
                //-------
                TB + TB + TB + TB +  TB +  //note, cont1, cont2, type, terms
                taxableString + TB +//taxable
                salesTaxId + TB +//salestaxid    
                TB + //limit    
                TB + //resalenum    
                TB + TB + TB + //rep, taxitem, notepad
                TB + //salutation
                contact.Company_name_export + TB + //company name
                (space < 0 ? name : name.Substring(0, space)) + TB + //firstname
                TB + //midinit
                (space < 0 ? "" : name.Substring(space + 1)) + TB + //lastname
                TB + TB + TB + TB + TB +  //custom fields 1-15
                TB + TB + TB + TB + TB +  
                TB + TB + TB + TB + TB +      
                "" + TB + //jobdesc
                "" + TB + //jobtype    
                "" + TB + //jobstatus
                "" + TB + //jobstart    
                "" + TB + //jobprojend    
                "" + TB + //jobend    
                "" + TB + //hidden    
                "" + TB + //delcount    
                "" + TB + //pricelevel    
                "";


                writeStr(qbLine + NL);
            }

            sw.Close();
        
        }

        /// <summary>
        /// Writes through the writer opened by write, so it is usable only during a write call.
        /// </summary>
        private void writeStr(String str)
        {
            sw.Write(str);
        }


        /// <summary>
        /// Returns the column names, starting with !CUST, with no line terminator; write adds one
        /// through WriteLine. This order defines the column order that every CUST row must follow.
        /// </summary>
        private String writeHeader()
        {
            return "!CUST" + TB +
            "NAME" + TB +
            "REFNUM" + TB +
            "TIMESTAMP" + TB + 
            "BADDR1" + TB + 
            "BADDR2" + TB + 
            "BADDR3" + TB + 
            "BADDR4" + TB + 
            "BADDR5" + TB + 
            "SADDR1" + TB + 
            "SADDR2" + TB + 
            "SADDR3" + TB + 
            "SADDR4" + TB + 
            "SADDR5" + TB +         
            "PHONE1" + TB +
            "PHONE2" + TB +
            "FAXNUM" + TB +
            "EMAIL" + TB +
            "NOTE" + TB +
            "CONT1" + TB +
            "CONT2" + TB +
            "CTYPE" + TB +
            "TERMS" + TB +
            "TAXABLE" + TB +
            "SALESTAXCODE" + TB + 
            "LIMIT" + TB + 
            "RESALENUM" + TB + 
            "REP" + TB +
            "TAXITEM" + TB +
            "NOTEPAD" + TB + 
            "SALUTATION" + TB + 
            "COMPANYNAME" + TB + 
            "FIRSTNAME" + TB + 
            "MIDINIT" + TB + 
            "LASTNAME" + TB + 
            "CUSTFLD1" + TB +  
            "CUSTFLD2" + TB +   
            "CUSTFLD3" + TB +  
            "CUSTFLD4" + TB +   
            "CUSTFLD5" + TB +  
            "CUSTFLD6" + TB +  
            "CUSTFLD7" + TB +  
            "CUSTFLD8" + TB +  
            "CUSTFLD9" + TB +  
            "CUSTFLD10" + TB +  
            "CUSTFLD11" + TB +  
            "CUSTFLD12" + TB +  
            "CUSTFLD13" + TB +  
            "CUSTFLD14" + TB +    
            "CUSTFLD15" + TB +      
            "JOBDESC" + TB +  
            "JOBTYPE" + TB + 
            "JOBSTATUS" + TB +   
            "JOBSTART" + TB +   
            "JOBPROJEND" + TB +     
            "JOBEND" + TB +      
            "HIDDEN" + TB +   
            "DELCOUNT" + TB +   
            "PRICELEVEL";   
        }
    }
}
