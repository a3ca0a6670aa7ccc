namespace Calsabex.IxleVan.Storage
{
    /// <summary>
    /// Specifies the data type of the SQL column to be created
    /// </summary>
    public enum SqlColumnDataType
    {
        /// <summary>
        /// Specifies a data type for SQL images
        /// </summary>
        Image,

        /// <summary>
        /// Specifies a data type for SQL varbinary(max) columns
        /// </summary>
        VarBinaryMax,

        /// <summary>
        /// Specifies a data type for SQL FILESTREAM columns
        /// </summary>
        FileStream
    }
}
