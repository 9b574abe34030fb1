/*
 * Flattens a table of contact lists into the rows chosen for export. Contacts with Export set are
 * copied field by field into a new ContactExportDto, and all others are skipped. Output order
 * follows Hashtable key order, which is unspecified, and then the order within each list.
 */
using QBTools.dto;
using System.Collections;
using System.Collections.Generic;

namespace QBTools.parser
{
    class ContactsParser
    {
        public List<ContactExportDto> buildExportList(Hashtable contacts)
        {
            List<ContactExportDto> finalList = new List<ContactExportDto>();
            ICollection keys = contacts.Keys;
            foreach (string key in keys)
            {
                // Keys must be strings and values must be List<ContactDto>; any other type makes
                // the cast throw InvalidCastException.
                List<ContactDto> dtos = (List<ContactDto>)contacts[key];
                foreach (ContactDto contactDto in dtos)
                {
                    if (contactDto.Export)
                    {
                        ContactExportDto export = new ContactExportDto();
                        export.Company_name_export = contactDto.Company_name;
                        export.Customer_name_export = contactDto.Customer_name;
                        export.Bill_to_export = contactDto.Bill_to;
                        export.Ship_to_export = contactDto.Ship_to;
                        export.Phone_export = contactDto.Phone;
                        export.Fax_export = contactDto.Fax;
                        export.Email_export = contactDto.Email;
                        export.Cc_export = contactDto.Cc;
                        export.Alt_aphone_export = contactDto.Alt_aphone;
                        finalList.Add(export);
                    }
                }
            }
            return finalList;
        }
    }
}
