/*
 * Declares seven private fields on a class derived from clsLKBaseTable.
 */
namespace Connection.Model
{
    public class clsCAPIWHOUSE : clsLKBaseTable
	{
        int LOGICALREF;
        int FIRMNR;
        int NR;
        string NAME;
        int DIVISNR;
        int FACTNR;
        int COSTGRP;
	}
}
