/*
 * A shared static string array that stays null until assigned.
 */
using System;

namespace QBTools.constants
{
    class Catalogs
    {
        public static String[] CATALOGS = null;
    }
}
