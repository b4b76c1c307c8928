/*
 * Turns a stream of numbers into two jagged arrays. After BeginCollect, the first value gives the
 * row count of the first set, and each later value goes into the current row, where a negative
 * value ends that row. Once every row of the first set is done, the next value gives the row count
 * of the second set, whose rows are filled in the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Aspose.Xps.XpsModel;

internal sealed class JaggedArrayReader
{
	private bool collecting;
	private double[][] rows;
	private double[][] secondRows;
	private int rowsLeft;
	private int secondRowsLeft;
	private int column;

	public JaggedArrayReader()
	{
		collecting = false;
	}

	public bool IsCollecting()
	{
		return collecting;
	}

	public double[][] GetSecondRows()
	{
		return secondRows;
	}

	public double[][] GetRows()
	{
		return rows;
	}

	public void BeginCollect()
	{
		// Both sets are cleared so that the next value is read as a new row count.
		collecting = true;
		rows = null;
		secondRows = null;
	}

	public void EndCollect()
	{
		collecting = false;
	}

	public void AddValue(double value)
	{
		double current = value;
		if (rows == null)
		{
			// The count is cast to int, so a fraction is truncated toward zero.
			rowsLeft = ((int) current);
			rows = new double[rowsLeft][];
			return;
		}

		if (rowsLeft > 0)
		{
			// Rows are counted from the end, so with 3 rows and 2 left, the value goes to row 1;
			// its magnitude is stored.
			rows[rows.Length - rowsLeft][column] = System.Math.Abs(current);
			if (current < 0d)
			{
				rowsLeft--;
				column = 0;
			}
		}
		else
		{
			if (secondRows == null)
			{
				secondRowsLeft = ((int) current);
				secondRows = new double[secondRowsLeft][];
				return;
			}

			if (secondRowsLeft > 0)
			{
				secondRows[secondRows.Length - secondRowsLeft][column] = System.Math.Abs(current);
				if (current < 0d)
				{
					secondRowsLeft--;
					column = 0;
				}
			}
		}
	}
}
