namespace Common.Export
{
    /// <summary>
    /// One exported column: its header text and the data column it shows.
    /// </summary>
    public class ExcelGridTextColumn
    {
        public ExcelGridTextColumn(string header, string field)
        {
            this.Header = header;
            this.Field = field;
        }

        public string Header { get; private set; }
        public string Field { get; private set; }
    }
}
