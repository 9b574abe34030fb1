/*
 * Carries the contact fields read by LDIFFileRW.parseFile or CSVFileParser.parseCSV, plus the
 * Export mark. The export-contacts command sets Export on each contact and passes the lists, keyed
 * by input path, to ContactsParser.buildExportList. The properties do no checks, so a field the
 * input lacks may stay null, as Email does for an LDIF dn without mail.
 */
using System;

namespace QBTools.dto
{
    /// <summary>
    /// One contact read from an address book; Export marks whether it goes into the customer
    /// import file.
    /// </summary>
    class ContactDto
    {

        private bool export;

        private String company_name;

        /// <summary>
        /// From LDIF this is the cn value; from CSV it is column 1, a space, then column 3, so an
        /// empty first column gives " Li".
        /// </summary>
        private String customer_name;

        private String bill_to;

        private String ship_to;

        private String phone;

        private String alt_aphone;

        private String fax;

        private String email;

        private String cc;

        public bool Export
        {
            get { return export; }
            set { export = value; }
        }

        public String Company_name
        {
            get { return company_name; }
            set { company_name = value; }
        }

        public String Customer_name
        {
            get { return customer_name; }
            set { customer_name = value; }
        }

        public String Bill_to
        {
            get { return bill_to; }
            set { bill_to = value; }
        }

        public String Ship_to
        {
            get { return ship_to; }
            set { ship_to = value; }
        }

        public String Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        public String Alt_aphone
        {
            get { return alt_aphone; }
            set { alt_aphone = value; }
        }

        public String Fax
        {
            get { return fax; }
            set { fax = value; }
        }

        public String Email
        {
            get { return email; }
            set { email = value; }
        }

        public String Cc
        {
            get { return cc; }
            set { cc = value; }
        }

    }
}
