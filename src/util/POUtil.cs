/*
 * Totals quantity and cost over all exported items in a table of catalog name to item table.
 */
using QBTools.dto;
using System;
using System.Collections;
using System.Collections.Generic;

namespace QBTools.util
{
    class POUtil
    {
        /// <summary>
        /// Returns a two-slot array: a boxed int quantity in [0] and a boxed float cost in [1], so
        /// callers must unbox with those exact types. Example: exported items with qty 3, amount
        /// 10.5 and qty 2, amount 4 give [5, 14.5].
        /// </summary>
        public static Object[] calculateTtlQtyAndCost(Hashtable catalogs)
        {
            Object[] result = new Object[2];
            int ttlQty = 0;
            float ttlCost = 0f;
            ICollection keys = catalogs.Keys;
            foreach (string key in keys)
            {
                ICollection values = ((Hashtable)catalogs[key]).Values;
                foreach (CatalogItemDto catalogDto in values)
                {
                    if (catalogDto.Export)
                    {
                        ttlQty += catalogDto.Export_qty;
                        ttlCost += catalogDto.Export_amount;
                    }
                }
            }
            result[0] = ttlQty;
            result[1] = ttlCost;
            return result;
        }
    }
}
