/*
 * Reads a DIF text file, opened by the constructor, into a list of string arrays. parseDIFFile
 * first walks the header entries to learn the column and row counts and collect the column labels.
 * It then walks the data section, building one array per row, and closes the reader. Each entry is
 * a numeric line of two comma-separated values followed by a value line, and string values arrive
 * as double-quoted text that readString unquotes. The labels become the first element of the
 * parsed list, ahead of the rows, and the reported row count includes that header row.
 */
using System;
using System.IO;
using System.Collections;

namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// Raised for an unknown header topic; the header parser catches it itself, so it never leaves
	/// that method.
	/// </summary>
	public class IllegalDIFIdentifierException: Exception 
	{
			public IllegalDIFIdentifierException() : base()
			{
			}
			public IllegalDIFIdentifierException(string message) : base(message)
			{
			}
	}
	public class IllegalDIFFileException : Exception 
	{
			public IllegalDIFFileException() : base()
			{
			}
			public IllegalDIFFileException(string message) : base(message)
			{
			}
	}


	public class DataInterchangeFormat
	{

		protected static Util.FtDebug debug = new Util.FtDebug( "DataInterchangeFormat" );

		//Instance Variables
		private StreamReader	readFile;

		/// <summary>
		/// Holds string[] entries: index 0 is the header label array, and each later entry is one
		/// data row of m_nColCount cells.
		/// </summary>
		private ArrayList Data;

		/// <summary>
		/// Stays true until the DATA topic is read; the data parser refuses to run while it is
		/// still set.
		/// </summary>
		private bool			m_bHeaderSection ;
		private int				m_nRowCount  ;
		private int				m_nColCount  ;

		private const char		DQ		= '\"';
		private const char		NL		= '\n';
		private const string	EMPTYSTRING = "";

		
		public DataInterchangeFormat(string szDataFile)
		{
			m_bHeaderSection = true;
			m_nRowCount = 0;
			m_nColCount = 0;
			Data = new ArrayList();
			readFile = new StreamReader(szDataFile);
		}
		~DataInterchangeFormat()
		{
		}

		private void closeStream()
		{
			readFile.Close();
		}

		private void ignoreNextNLines(int nLineCount)
		{
			while(nLineCount-- > 0)
				getNextLine();
		}

		private string getNextLine()
		{
			return readFile.ReadLine();
		}

		/// <summary>
		/// Reads one quoted value, which may span several lines. A doubled quote inside becomes one
		/// quote, a quote that ends a line closes the value, and each line break inside the value
		/// is kept as a newline. For example, the line "a""b" yields a"b.
		/// </summary>
		private string readString()
		{
			string line = getNextLine();
			bool isEndFound = false; 
			
			//icky - fixed length string 
			char[] outline = new char[4096]; 
			//The only non constant field we have for default size is the size of each line

			int j=0;
			if( line[0] != '\"')
				throw new IllegalDIFFileException("Expected string to start with a double quote");
			do
			{
				char [] lineArray = line.ToCharArray();
				int i;
				for(i=0;i<line.Length;i++,j++)
				{
					outline[j] = lineArray[i];
					// The opening quote (the first character copied) is no half of a doubled quote.
					if(lineArray[i] == '\"' && j > 0)
					{
						if(i+1 < line.Length && lineArray[i+1] == '\"')
						{
							// A doubled quote stands for one quote: the first was copied, the
							// second is skipped.
							i++;
						}
						else if(i+1 == line.Length)
						{
							isEndFound=true;
							break;
						}
					}
				}
				if(!isEndFound)
					outline[j++] = NL;

			 }
			while(!isEndFound && (line = getNextLine()) != null);
			// The break skips the loop increment, so j indexes the copied closing quote and
			// Substring(1, j-1) drops both quotes; for "ab", j is 3 and the result is ab.
			return new string(outline).Substring(1,j-1);
		}

		private void parseHeaderOfDataWindowDataFile()
		{
			try
			{
				string line;

				string[] tokens;
				string[] headerLabels = new string[0]; 

				while(m_bHeaderSection && ((line = getNextLine()) != null))
				{  
					switch(line)
				{
					case "TABLE" :	ignoreNextNLines(2);	
						break;
					case "LABEL" :	line = getNextLine();
						tokens = line.Split(',');
						//				   curColName-1
						headerLabels.SetValue(readString(),(Convert.ToInt32(tokens[0]))-1); //picks first token
						break;
					case "VECTORS" :	line = getNextLine();
						tokens = line.Split(',');
						m_nColCount = Convert.ToInt32(tokens[1]);
						headerLabels = new string[m_nColCount];
						ignoreNextNLines(1);
                        break;
					case "TUPLES" :		line = getNextLine();
						tokens = line.Split(',');
						// The TUPLES count is raised by one so that the row count includes the
						// header row stored ahead of the data.
						m_nRowCount = Convert.ToInt32(tokens[1]) + 1;
						ignoreNextNLines(1);
						break;
					// Skips the position line and value line that follow DATA, leaving the reader
					// at the first data entry.
					case "DATA" :	ignoreNextNLines(2);
						Data.Add(headerLabels);
						m_bHeaderSection = false;
						break;
					default :	throw new IllegalDIFIdentifierException("Invalid Identifier in Header section of datafile");
				} 
			}
			}
			catch( Exception e)
			{
				// Header failures are only written to the console; if DATA was never reached, the
				// caller meets the failure as the header-flag check in the data parser.
				Console.Write("Error reading Datafile: " + e.ToString());
			}
		}

		private void parseDataOfDataWindowDataFile()
		{
			if(m_bHeaderSection)
				throw new IllegalDIFFileException("Error reading Datafile: ");

			try
			{
				string line;
				string toks;

				string [] tokens;
				string [] dataRow = new string[0];

				int colCount = 0;
				int rowCount = 0;

				bool eodReached = false;

				while(!eodReached && (line = getNextLine()) != null)
				{
					tokens = line.Split(',');
					toks = line;
					switch(tokens[0])
					{
						case "-1" :		line = getNextLine();
							// A row is stored when the next -1 entry arrives, so the EOD entry
							// itself adds the last row, while the first BOT has no row to store
							// yet.
							if ( rowCount > 0 ) 
								Data.Add(dataRow);
							dataRow = new string[m_nColCount];
							switch(line)
							{
								case "BOT" : colCount = 0;
									rowCount++;
									break;
								case "EOD" :	eodReached = true;
									break;
								default : throw new IllegalDIFFileException("Unexpected token in the data part of DIF file: expected either EOD or BOT");
							}
							break;
						case "0" :		line = getNextLine();
							//For Value
							switch(line)
							{
								case "V"	:
									// A line such as 0,3,5 splits into three tokens; everything
									// after the first comma, 3,5, is kept as the value.
									if(tokens.Length > 2)
									{
										//Other than comma and period what other delimiter would a DIF file have.
										if(Util.FtDebug.DEBUG) debug.debug("Found a valid numeric data with comma as a decimal symbol : " + toks);
										string number = toks.Substring(toks.IndexOf(",") + 1);
										dataRow.SetValue(number, colCount++);
									}
									else
										dataRow.SetValue(tokens[1],colCount++);
									break;
								case "TRUE"	:	dataRow.SetValue("true",colCount++);
									break;
								case "FALSE"	:	dataRow.SetValue("false",colCount++);
									break;
								case "NA"	:	dataRow.SetValue("",colCount++);
									break;
								// ERROR sets no cell and does not advance colCount, so the next
								// value fills this slot.
								case "ERROR"	:	break;	
								//invalid tokens
								default		:	throw new IllegalDIFFileException("Unexpected token in the data part of DIF file: expected either EOD or BOT");
							}
							break;
						case "1" :		string element = readString();
							dataRow.SetValue(element,colCount++);
							break;
						default :		throw new IllegalDIFFileException("Unexpected token in the data part of DIF file: expected a string starting with either 0,1 or -1");
					}
				}
			}
			catch( Exception e)
			{
				Console.Write("Error reading Datafile: " + e.ToString());
				// Unlike the header parser, data errors are printed and then rethrown to the
				// caller.
				throw;
			}
		}

		/// <summary>
		/// Header parsing must come first: it sets m_nColCount, which sizes each row array, and it
		/// clears the flag the data parser checks.
		/// </summary>
		public void parseDIFFile()
		{
			parseHeaderOfDataWindowDataFile();
			parseDataOfDataWindowDataFile();
			closeStream();
		}

		public int getRowCount()
		{
			return m_nRowCount;
		}
		public int getColCount()
		{
			return m_nColCount;
		}
		public ArrayList getParsedData()
		{
			return Data;
		}

	}
}
