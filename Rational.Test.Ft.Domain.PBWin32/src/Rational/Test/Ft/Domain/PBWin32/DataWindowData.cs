using System;
using System.IO;
using System.Text;
using System.Collections;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.Domain.PBWin32
{
    /// <summary>
    /// Holds a DataWindow's contents as a list of string arrays, where row 0 is treated as the
    /// header row for all name lookups.
    /// </summary>
    public class DataWindowData
	{

		private static readonly Util.FtDebug debug = new Util.FtDebug( "DataWindowData" );

		IntPtr hWnd;
		ArrayList Data;
		private ArrayList childDataWindows;
		private int nRowCount;
		private int nColCount;
		
		// Properties
		public int RowCount
		{
			get
			{
				return nRowCount;
			}
		}
		public int ColumnCount
		{
			get
			{
				return nColCount;
			}
		}

		public DataWindowData( IntPtr hWnd )
		{
			if ( FtDebug.DEBUG ) debug.Debug( "Construct");
			this.hWnd = hWnd;
			nRowCount = 0;
			nColCount = 0;
			RetrieveData();
		}
        /// <summary>
        /// DataWindowData Constructor 
        /// </summary>
        /// <param name="hWnd">Master DataWindow Handle</param>
        /// <param name="childDataWindows">Arraylist of ChildDatawindow Names</param>
        /// <remarks>
        /// This constructor is used to create DataWindow Data from Child DataWindows
        /// </remarks>

        public DataWindowData(IntPtr hWnd, ArrayList childDataWindows)
        {
            if (FtDebug.DEBUG) debug.Debug("DataWindowData Ctor for hWnd " + hWnd + " and childDatawindows " + childDataWindows.Count);
            this.hWnd = hWnd;
            nRowCount = 0;
            nColCount = 0;
            this.childDataWindows = childDataWindows;
            // Always uses save-as type 1, so the child exports are parsed as tab-separated text.
            RetrieveDataFromChildDataWindows(1);
        }

        /// <summary>
        /// This function combines the two files given as parameters, and store the result in the primaryFile
        /// </summary>
        /// <param name="primaryFilePath">File in which the combined  data is stored</param>
        /// <param name="secondaryFilePath">File which contains the data that is to be added to the firstFile</param>

        public void combineFiles(string primaryFilePath, string secondaryFilePath)
        {
            if (FtDebug.DEBUG) debug.debug("Combining  files " + primaryFilePath +" ," + secondaryFilePath);
            FileStream fo = null;
            FileStream fs = null;
            try
            {
                fo = new FileStream(primaryFilePath, FileMode.Append);
                fs = new FileStream(secondaryFilePath, FileMode.Open);

                byte[] b = new byte[fs.Length];
                fs.Read(b, 0, (int)fs.Length);
                fo.Write(b, 0, (int)fs.Length);
            }
            catch (Exception e)
            {
                debug.StackTrace("Exception in combining files", e);
            }
            finally
            {
                if (fo != null) fo.Close();
                if (fs != null) fs.Close();
            }
        }
        /// <summary>
        /// This functions retrieves the DataWindow Data and combines the child datawindows data using SaveToFile Api.
        /// </summary>
        /// <param name="asType">Specifies the type parameter for Child DataWindowsSaveAs api</param>

        private void RetrieveDataFromChildDataWindows(int asType)
        {
            if (FtDebug.DEBUG) debug.Debug(String.Format("Retrieve Child DataWindow from DW 0x{0:X} asType {1}", hWnd.ToInt32(), asType));
            if ((childDataWindows != null) && (childDataWindows.Count > 0))
            {
                string tempFile = Path.GetTempFileName();
                // GetTempFileName creates a real file, so it is deleted here and only its unique
                // name is reused.
                File.Delete(tempFile);
                /* Construction of Master filename*/
                /* 1. To get the path for construction of the file*/
                /* 2. To be in sync with the meeting the expected output as DIF standards */
                string masterFileName = tempFile.Replace(".tmp", "_master.dat");
                IEnumerator it = childDataWindows.GetEnumerator();
                object current = null;

                string childFileName;
                string childtempFile;
                while (it.MoveNext())
                {
                    current = it.Current;
                    if (FtDebug.DEBUG) debug.debug("Going through child datawindow : " + current.ToString());
                    childtempFile = Path.GetTempFileName();
                    // The temp name is suffixed with the hex handle and the child name so each
                    // child gets its own file.
                    childFileName = childtempFile + String.Format("dw0x{0:X}" + current.ToString() + ".dat", this.hWnd.ToInt32());
                    File.Delete(childtempFile);
                    System.Text.StringBuilder childFileAlias = new System.Text.StringBuilder(childFileName);
                    if ( FtDebug.DEBUG ) debug.debug("Child DataWindow to be saved as - " + childFileAlias);
                    PBUtils.PBNChildDataWindowSaveAs(this.hWnd, new System.Text.StringBuilder(current.ToString()), asType, childFileAlias);
                    combineFiles(masterFileName, childFileName);
                    //Delete child temp file after combining master file
                    File.Delete(childFileName);
                }

                //Now that we have all of the child data concatenated into one file parse it and see what we got
                if (FtDebug.DEBUG) debug.debug("Parsing master file: " + masterFileName);
                // If no child export produced a file, the master file does not exist; the parse
                // error is swallowed and Data is left empty.
                ParseDataWindowDataFile(masterFileName);
                File.Delete(masterFileName);
                nRowCount = Data.Count;
                int nMaxColCount = 0;
                int nTempMaxColCount = 0;
                // Rows may have different lengths, so the column count is the widest row.
                for (int i = 0; i < nRowCount; i++)
                {
                    nTempMaxColCount = ((string[])(Data[i])).Length;
                    nColCount = Math.Max(nMaxColCount, nTempMaxColCount);
                    nMaxColCount = nColCount;
                }

                if (FtDebug.DEBUG) debug.verbose("Composite DataWindow data , nRowCount: {0} , nColCount {1}", nRowCount, nColCount);
            } // Child datawindow count
        }

		/// <summary>
		/// Exports the DataWindow to a temp file and parses it. Type 1 is read as tab-separated
		/// text; every other type is parsed as DIF.
		/// </summary>
		public void RetrieveData()
		{

			//To get the current save as type we need to get the correct option.
			int iSaveAsType = FtInstallOptions.GetIntOption( "pelmevan.pbdatawindow.saveastype", 6 );

			if ( FtDebug.DEBUG ) debug.Debug(String.Format( "RetrieveData from DW 0x{0:X} as {1}", hWnd.ToInt32(), iSaveAsType));
        
			StringBuilder szDataFile = new StringBuilder( 512 );
			string tempFile = Path.GetTempFileName();
			string tempDataFile = tempFile + String.Format( "dw0x{0:X}.dat", hWnd.ToInt32());
	        
			szDataFile.Append(tempDataFile);
			// The native call writes the file whose name is passed in szDataFile.
			PBUtils.PBNDataWindowSaveAs( hWnd, iSaveAsType, szDataFile );
            
			DataInterchangeFormat difData = null;

			if( iSaveAsType == 1)
			    ParseDataWindowDataFile(tempDataFile);
			else
			{
				difData = new DataInterchangeFormat(tempDataFile);
				difData.parseDIFFile();
			}
			
			if ( FtDebug.DEBUG ) debug.Debug("Data Parsed from the tempfile");
			
			File.Delete(tempDataFile);
			File.Delete(tempFile);
			
			if ( FtDebug.DEBUG ) debug.Debug("Temp files deleted...." + tempDataFile + ", " + tempFile);

			if( iSaveAsType == 1 )
				nRowCount = Data.Count;
			else
				nRowCount = difData.getRowCount();

			if(nRowCount > 0 )
			{
				if(iSaveAsType == 1)
					nColCount = ((string[])Data[0]).Length;
				else
					nColCount = difData.getColCount();
			}

			// Data is set only for type 6. Any other non-1 type leaves Data null even though the
			// row and column counts are filled in.
			if(iSaveAsType == 6)
				Data = difData.getParsedData();
		}

		private void ParseDataWindowDataFile(string szDataFile)
		{
			//create a Arraylist and add all data to it
			Data = new ArrayList();

			// Sample datafile 

			// jaguar	1	10.1	12.5	"4/9/2002"
			// scanfiella	1	11.1	14.5	"5/9/2002"

            try
            {
                using (StreamReader sr = new StreamReader(szDataFile))
                {
                    // open the file

                    String line;
                    // Read each line of the file into a string
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Add the line to the ArrayList Data which now several rows
                        string[] splitLine = line.Split('\t');
                        Data.Add(splitLine);
                    }//While loop
                    sr.Close();
                }//using closing
            }
			catch( Exception e)
			{
				if ( FtDebug.DEBUG ) debug.Debug( "Error reading Datafile: " + e.ToString());
			}
			
		}

		/// <summary>
		/// Returns a copy of the row padded with empty strings up to nColCount, or null when nIndex
		/// is at or past nRowCount.
		/// </summary>
		public string[] getDataWindowRow(int nIndex)
		{
            if (FtDebug.DEBUG) debug.debug("GetDataWindowRow called for:: " + nIndex);
			if( nIndex >= nRowCount)
				return null;
				
			string[] values = new string[nColCount];

			// Dont have number of cols in a row handy.. hence this hack
			int nTotalColsInRow = ((string[])Data[nIndex]).Length;
            debug.debug("Cols in row " + nIndex + " : " + nTotalColsInRow);
			for(int i = 0; i < nColCount; i++)
			{
				if( i >= nTotalColsInRow)
				{
						if ( FtDebug.DEBUG ) debug.debug("Inserting empty string in row " + nIndex + " for Col " + i);
						values[i] = "";
				}
				else{
					values[i] = ((string[])Data[nIndex])[i];
				}
			}
			return values;
		}
		public string getRowValue(string [] rowValues)
		{
			if(rowValues == null)
				return "";
			// Returns the value of the last column.
			return ( (rowValues[nColCount - 1] ));
		}
		/// <summary>
		/// Returns the index of the first row whose value in colName equals rowName, or -1 if none.
		/// Row 0 is the header row, so it is also compared.
		/// </summary>
		public int getDataWindowRowIndex( String colName, String rowName)
		{
			if ( FtDebug.DEBUG ) debug.Debug("ColName = " + colName
				+ " RowName = " + rowName);
			int nRowIndex = -1;
			string[] targetCol = getDataWindowColumn(colName);
			if (targetCol == null)
				return nRowIndex;
			for(int i = 0; i < nRowCount; i++)
			{
				debug.Debug("Compare " + rowName + " targetCol[" + i + "] = " + targetCol[i]);
				if( targetCol[i].Equals(rowName) )
				{
					nRowIndex = i;
					break;
				}
			}
			return nRowIndex;
		}

		/// <summary>
		/// Column names are matched exactly, case-sensitively, against row 0, and the first match
		/// wins. The returned array includes the header cell at index 0.
		/// </summary>
		public string[] getDataWindowColumn(string columnName)
		{
			
			string[] headers = getDataWindowRow(0);
			int nColIndex = -1;
			for(int i = 0; i < nColCount; i++)
			{
				if(headers[i].Equals(columnName))
				{
					nColIndex = i;
					break;
				}
			}
			
			if (nColIndex == -1) 
			{
				if( FtDebug.DEBUG ) debug.Debug("Invalid ColumnName");
				return null;
			}
			
			string[] cols = new string[nRowCount];
			for(int i = 0; i < nRowCount; i++)
			{
				cols[i] = getDataWindowRow(i)[nColIndex];
			}
			return cols;
		}

		public bool columnExists(string columnName)
		{
			string[] headers = getDataWindowRow(0);

			for(int i = 0; i < nColCount; i++)
			{
				if(headers[i].Equals(columnName))
				{
					return true;
				}
			}
			return false;
		}

		public string GetCellData(int nRow, int nCol)
		{
			if(nCol >= nColCount)
				return null;
				
			string[] cells = getDataWindowRow(nRow);
			return (cells[nCol]);
		}
		
		/// <summary>
		/// Like the (row, column) overload, this one reads the padded row, so a short row gives ""
		/// for its missing cells.
		/// </summary>
		public string GetCellData(String columnName, int nRowNumber)
		{
			if(nRowNumber >= nRowCount)
				return null;
				
			string[] headers = getDataWindowRow(0);
			for(int j = 0; j < nColCount; j++)
			{
				if(headers[j].Equals(columnName))
				{
					return (getDataWindowRow(nRowNumber)[j]);
				}
			}
			return null;
		}
	}
}
