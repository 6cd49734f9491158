namespace Connection.Utils
{
    public static class cExtensions
    {
        /// <summary>
        /// The number the text holds, 0 when it holds none.
        /// </summary>
        public static int ToInt(this string strValue)
        {
            int dValue;
            int.TryParse(strValue, out dValue);
            return dValue;
        }
    }
}
