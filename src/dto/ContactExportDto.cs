/*
 * Holds one customer row as strings, each property matching a ContactDto field with an _export
 * suffix. ContactsParser.buildExportList builds the list, and LDIFFileRW.write prints it as
 * tab-separated lines under a header starting with !CUST. In the tests the NAME field holds John
 * Smith for the LDIF contact and Lee Ltd for the CSV one, and the email sits at field 17 for both.
 */
using System;

namespace QBTools.dto
{
    /// <summary>
    /// One row of the customer export.
    /// </summary>
    class ContactExportDto
    {

        private String company_name_export;

        private String customer_name_export;

        private String bill_to_export;

        private String ship_to_export;

        private String phone_export;

        private String alt_aphone_export;

        private String fax_export;

        private String email_export;

        private String cc_export;

        public String Company_name_export
        {
            get { return company_name_export; }
            set { company_name_export = value; }
        }

        public String Customer_name_export
        {
            get { return customer_name_export; }
            set { customer_name_export = value; }
        }

        public String Bill_to_export
        {
            get { return bill_to_export; }
            set { bill_to_export = value; }
        }

        public String Ship_to_export
        {
            get { return ship_to_export; }
            set { ship_to_export = value; }
        }

        public String Phone_export
        {
            get { return phone_export; }
            set { phone_export = value; }
        }

        public String Alt_aphone_export
        {
            get { return alt_aphone_export; }
            set { alt_aphone_export = value; }
        }

        public String Fax_export
        {
            get { return fax_export; }
            set { fax_export = value; }
        }

        public String Email_export
        {
            get { return email_export; }
            set { email_export = value; }
        }

        public String Cc_export
        {
            get { return cc_export; }
            set { cc_export = value; }
        }

    }
}
