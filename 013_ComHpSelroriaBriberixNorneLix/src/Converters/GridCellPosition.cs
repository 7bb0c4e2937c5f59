namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Column and row of a grid cell.
    /// </summary>
    public class GridCellPosition
    {
        public GridCellPosition(int column, int row)
        {
            Column = column;
            Row = row;
        }

        public int Column { get; private set; }

        public int Row { get; private set; }
    }
}
