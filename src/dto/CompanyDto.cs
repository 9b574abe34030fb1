/*
 * Holds one company's name, two address lines, email and country in plain get/set properties;
 * CompanyDao.getCompanyData fills it, and the company command prints each field.
 */
using System;

namespace QBTools.dto
{
    /// <summary>
    /// The company record stored for one product key in qb_buddy_product.
    /// </summary>
    class CompanyDto
    {

        /// <summary>
        /// The company command prints the key it read through ProductFileRW, not this field.
        /// </summary>
        private int productKey;

        private String company_name;

        /// <summary>
        /// Filled from the third argument of the company command and printed on its own line, as
        /// Address2 is from the fourth.
        /// </summary>
        private String address1;

        private String address2;

        private String email;

        private String country;

        public int ProductKey
        {
            get { return productKey; }
            set { productKey = value; }
        }

        public String Company_name
        {
            get { return company_name; }
            set { company_name = value; }
        }

        public String Address1
        {
            get { return address1; }
            set { address1 = value; }
        }

        public String Address2
        {
            get { return address2; }
            set { address2 = value; }
        }

        public String Email
        {
            get { return email; }
            set { email = value; }
        }

        public String Country
        {
            get { return country; }
            set { country = value; }
        }

    }
}
