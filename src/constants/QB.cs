/*
 * Holds one boolean setting, which is read and written through the INCLUDE_ITEM_IN_DESCRIPTION
 * property.
 */
namespace QBTools.constants
{
    class QB
    {
        private bool includeItemInDescription;

        public bool INCLUDE_ITEM_IN_DESCRIPTION
        {
            get { return includeItemInDescription; }
            set { includeItemInDescription = value; }
        }
    }
}
