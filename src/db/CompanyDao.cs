/*
 * Reads and updates one row of the qb_buddy_product table, keyed by qb_buddy_key, using
 * connections built by MyConn. Each method opens its own connection and closes it before
 * returning, so the two methods share no state.
 */
using System;
using System.Text;
using QBTools.dto;
using MySql.Data.MySqlClient;

namespace QBTools.db
{
    class CompanyDao
    {
        public CompanyDao()
        {

        }

        /// <summary>
        /// Copies the matched row's company fields into a new CompanyDto. If several rows match,
        /// the last one read wins; if none match, the DTO is returned with its default field
        /// values.
        /// </summary>
        public CompanyDto getCompanyData(int productKey)
        {
            MyConn myConn = new MyConn();
            MySqlConnection myCon = myConn.connect();
            MySqlCommand command = myCon.CreateCommand();
            command.CommandText = "select * from qb_buddy_product where qb_buddy_key = " + productKey;

            CompanyDto company = new CompanyDto();
            try
            {
                myCon.Open();

                MySqlDataReader dr = command.ExecuteReader();

                while (dr.Read())
                {
                    // The key column is read as an unsigned 64-bit value and narrowed to int.
                    company.ProductKey = (int)dr.GetUInt64("qb_buddy_key");
                    company.Company_name = dr.GetString("company_name");
                    company.Address1 = dr.GetString("address1");
                    company.Address2 = dr.GetString("address2");
                    company.Email = dr.GetString("email");
                    company.Country = dr.GetString("country");

                    
                    
                }
            }
            catch (Exception)
            {
                // Closes the connection before rethrowing, so a failed query does not leave it
                // open.
                myCon.Close();
                throw;
            }

            if(myCon != null)
                myCon.Close();

            return company;
        }


        /// <summary>
        /// Returns the row count that ExecuteNonQuery reports for the update. Null text arguments
        /// are stored as empty strings, and the finally block closes the connection whether or not
        /// the update throws.
        /// </summary>
        public int updateCompanyData(int productKey, String companyName, String address1, String address2, String email, String country) 
        {
            MyConn myConn = new MyConn();
            MySqlConnection myCon = myConn.connect();
            MySqlCommand command = myCon.CreateCommand();
            command.CommandText = "update qb_buddy_product set company_name = @companyName,  address1 = @address1,  address2 = @address2,  email = @email,  country = @country where qb_buddy_key = @productKey";
            command.Parameters.AddWithValue("@companyName", companyName ?? "");
            command.Parameters.AddWithValue("@address1", address1 ?? "");
            command.Parameters.AddWithValue("@address2", address2 ?? "");
            command.Parameters.AddWithValue("@email", email ?? "");
            command.Parameters.AddWithValue("@country", country ?? "");
            command.Parameters.AddWithValue("@productKey", productKey);



            try
            {
                myCon.Open();

                return command.ExecuteNonQuery();
            }
            finally
            {
                myCon.Close();
            }
        }


    }
}
