/*
 * Fixed-size two-dimensional grid stored row by row in one flat array: cell (r, c) is index r *
 * columns + c, so (1, 2) with 3 columns is index 5.
 */
namespace PPS {
  public class Matrix<DataType> {
    private readonly int rows, columns;
    private readonly DataType[] data;

    public Matrix(int rows, int columns) {
      this.rows = rows;
      this.columns = columns;
      this.data = new DataType[rows * columns];
    }

    public int Rows {
      get { return this.rows; }
    }
    public int Columns {
      get { return this.columns; }
    }

    public DataType this[int r, int c] {
      get { return data[r * this.columns + c]; }
      set { data[r * this.columns + c] = value; }
    }
  }
}
