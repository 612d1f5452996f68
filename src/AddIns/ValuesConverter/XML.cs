using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;

namespace AddinExpress.AddIns.ValuesConverter
{
	/// <summary>
	/// XML element for the dimension class.
	/// </summary>
	public class DimensionXml : IDisposable
	{

		/// <summary>
		/// Kept after loading so that SaveCollection can write edited attributes back into the same
		/// document.
		/// </summary>
		private XmlDocument			xmlDoc;
		internal string				DimensionClass;
		public List<DimensionUnits>			    Collection;
        private string              FileName;
		/// <summary>
		/// Determines the state for the unit type (visible or invisible in the GUI).
		/// </summary>
		internal bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}
		/// <summary>
		/// Determines the state for the unit type (active or not in the GUI).
		/// </summary>
		internal bool Active
		{
			get
			{
				return active;
			}
			set
			{
				active = value;
			}
		}

		private bool	visible = true;
		private bool	active = true;

		public DimensionXml(string fileName)
		{
            this.FileName = fileName;
			// When the file does not exist, nothing is loaded. Collection and xmlDoc stay null,
			// and FindDimension_ and SaveCollection would then throw.
			LoadCollection();
		}


		private void LoadCollection()
		{

			// Check if the source XML exists.
			if (File.Exists( FileName ))
			{
				// Create a new XML document and open it with a path to the source XML.
				xmlDoc = new XmlDocument();
				// External entities and DTDs are not resolved while loading.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load( FileName );

				// Get the root element of the source xml
				XmlElement root = xmlDoc.DocumentElement;

				DimensionClass	= root.GetAttribute( "name" );
				// The flags are stored as integers, so "0" gives false and any other integer gives
				// true. A missing attribute gives an empty string, which Convert.ToInt32 rejects
				// with a FormatException.
				Visible			= Convert.ToBoolean(Convert.ToInt32(root.GetAttribute( "visible" )));
				Active			= Convert.ToBoolean(Convert.ToInt32(root.GetAttribute( "active" )));
				Collection		= new List<DimensionUnits>();

				// Go through the source XML
				for (int i = 0; i < root.ChildNodes.Count; i++)
				{

					// Get a reference the another child of the source XML.
					XmlNode system = root.ChildNodes[i];

					// Added to the list before its fields are filled. If a later attribute is
					// missing, an incomplete entry stays in the list before the exception
					// propagates.
					DimensionUnits DimUnits	= new DimensionUnits(this);
					Collection.Add( DimUnits );
					DimUnits._Type			= system.Attributes["name"].Value;
					DimUnits._ConvertFromUnit= system.Attributes["convertFrom"].Value;
					DimUnits._ConvertToUnit	= system.Attributes["convertTo"].Value;
					DimUnits._Precision		= Convert.ToInt16(system.Attributes["precision"].Value);
					DimUnits.Visible		= Convert.ToBoolean(Convert.ToInt32(system.Attributes["visible"].Value));
					// The node is kept so that SaveCollection can update this system element in
					// place.
					DimUnits._SystemNode	= system;

					// Go through the the child of the chld of the source xml	
					foreach (XmlNode system1 in system)
					{
						// Go through the unit 
						foreach (XmlNode unit in system1.ChildNodes)
						{
							
							// Conversion expressions are optional. An empty one makes
							// string.Format return an empty string, which the evaluator is then
							// asked to compute.
							string expressionTo = "";
							if (unit.Attributes["expressionTo"] != null)
								expressionTo = unit.Attributes["expressionTo"].Value;

							string expressionFrom = "";
							if (unit.Attributes["expressionFrom"] != null)
								expressionFrom = unit.Attributes["expressionFrom"].Value;

							DimUnits.Add(	new DimensionUnit(
								            system1.Attributes["name"].Value, 
								            unit.Attributes["name"].Value, 
								            unit.Attributes["shortName"].Value, 
								            expressionTo,
								            expressionFrom,
								            unit.Attributes["description"].Value										
										));
						}
					}
					// Both sorts use CompareTo methods that compare the other object to this one,
					// so the order comes out descending by name.
					DimUnits.Sort();
				}
				Collection.Sort();
			}
		}

		/// <summary>
		/// Linear search by exact, case-sensitive type name. Returns null when nothing matches.
		/// </summary>
		internal DimensionUnits FindDimension_(string DimName)
		{
			for (int i = 0; i < Collection.Count; i++)
			{
				if (Collection[i]._Type == DimName)
					return Collection[i];
			}
			return null;
		}

		/// <summary>
		/// Only updates attributes that already exist on each node; a missing attribute makes the
		/// indexer return null and throws. Empty unit names are left as they are in the file.
		/// </summary>
		internal void SaveCollection()
		{
			XmlElement root = xmlDoc.DocumentElement;
			root.SetAttribute("visible", Convert.ToInt32(Visible).ToString() );
			root.SetAttribute("active", Convert.ToInt32(Active).ToString() );
			
			for (int i = 0; i < Collection.Count; i++)
			{
				Collection[i]._SystemNode.Attributes["visible"].Value = Convert.ToInt32(Collection[i].Visible).ToString();

				if( Collection[i]._ConvertFromUnit != "" )
					Collection[i]._SystemNode.Attributes["convertFrom"].Value = Collection[i]._ConvertFromUnit;
				if( Collection[i]._ConvertToUnit != "" )
					Collection[i]._SystemNode.Attributes["convertTo"].Value = Collection[i]._ConvertToUnit;
                Collection[i]._SystemNode.Attributes["precision"].Value = Collection[i]._Precision.ToString();
			}
			// Overwrites the source file it was loaded from.
			xmlDoc.Save( FileName );
		}
	
		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}

	#region DimensionUnit
	/// <summary>
	/// Class for storing information about the selected unit.
	/// </summary>
	public class DimensionUnit : IComparable
	{
		private string system = "";
		/// <summary>
		/// Gets or sets an element System. Get value is readonly.
		/// </summary>
		public string _System
		{
			get
			{
				return system;
			}
			set
			{
				system = value;
			}
		}

		private string name;
		/// <summary>
		/// Gets or sets an element Name. Get value is readonly.
		/// </summary>
		public string _Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		private string shortName;
		/// <summary>
		/// Gets or sets an element shortName. Get value is readonly.
		/// </summary>
		public string _ShortName
		{
			get
			{
				return shortName;
			}
			set
			{
				shortName = value;
			}
		}
		/// <summary>
		/// The delegate for the AdxConvertedValueChanged event.
		/// </summary>
		public delegate void EventHandler(object sender);
		/// <summary>
		/// Occurs when an element ConvertedValue is changed.
		/// </summary>
		public event EventHandler AdxConvertedValueChanged = delegate(object a){return;};

		/// <summary>
		/// Every assignment raises AdxConvertedValueChanged, even when the value is unchanged. The
		/// event starts with an empty handler, so it is never null.
		/// </summary>
		private object convertedValue;
		/// <summary>
		/// Gets or sets an element ConvertedValue. Get value is readonly.
		/// </summary>
		public object _ConvertedValue
		{
			get
			{
				return convertedValue;
			}
			set
			{
				convertedValue = value;
				AdxConvertedValueChanged(this);
			}
		}
        
        public object DisplayObj;

		private string description = "";
		/// <summary>
		/// Gets or sets an element Description. Get value is readonly.
		/// </summary>
		public string _Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		private DimensionUnits parent;
		/// <summary>
		/// Gets or sets an element Parent. Get value is readonly.
		/// </summary>
		internal DimensionUnits Parent
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}
		#region ќтношение

		private string expressionTo		= "";
		public string _ExprTo
		{
			get
			{
				return expressionTo;
			}
			set
			{
				expressionTo = value;
			}
		}
		private string expressionFrom	= "";
		public string _ExprFrom
		{
			get
			{
				return expressionFrom;
			}
			set
			{
				expressionFrom = value;
			}
		}
		#endregion

		/// <summary>
		/// The decimal separator of the culture current at construction. Numbers are rewritten with
		/// '.' before evaluation, so the expressions always see invariant-style decimals.
		/// </summary>
		private string DecimalSeparator = "";
		public DimensionUnit()
		{

		}
		public DimensionUnit(string ASystem, string AName, string AShortName, string AExprTo, string AExprFrom, string ADescription)
		{
			System.Globalization.NumberFormatInfo numberFormatInfo = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
			DecimalSeparator = numberFormatInfo.NumberDecimalSeparator;
				
			this.system = ASystem;
			name = AName;
			shortName = AShortName;
			this._ExprTo = AExprTo;
			this._ExprFrom = AExprFrom;
			description = ADescription;
		}
      
        /// <summary>
        /// Keeps n significant digits by truncating. Example: x=1234.5, n=2 gives d=-2, and the
        /// result is 1200. For x below 1 the Log10 cast rounds toward zero, so d is raised by one:
        /// x=0.0456, n=2 gives d=3, and the result is 0.045. Zero or negative x makes Log10
        /// invalid.
        /// </summary>
        private double TruncateSign(double x, int n)
        {
            int d = n - (int)Math.Log10(x) - 1;
            if (x < 1)
                d = d + 1;
            return Math.Truncate(x * Math.Pow(10, d)) / Math.Pow(10, d);
        }

        /// <summary>
        /// Same digit count as TruncateSign but rounds: x=0.0456, n=2 gives 0.046.
        /// </summary>
        private double RoundSign(double x, int n)
        {
            int d = n - (int)Math.Log10(x) - 1;
            if (x < 1)
                d = d + 1;
            return Math.Round(x * Math.Pow(10, d)) / Math.Pow(10, d);
        }

		/// <summary>
		/// Converts the value from some dimension to this unit.
		/// </summary>
		/// <param name="AValue">Converted value</param>
		/// <returns>The dimension unit converted to this unit.</returns>
		private object CalculateTo(object AValue)
		{
			// The value is substituted for {0} in the expression. Any formatting or evaluation
			// error returns the input unchanged, so a failed conversion cannot be told apart from
			// an identity conversion.
			try
			{
				string EvalString = string.Format(expressionTo, AValue.ToString().Replace(DecimalSeparator,"."));
                object result = Parent.evExpr.Evaluate(EvalString);
				return result;
			}
			catch (Exception)
			{
				return AValue;
			}
		}

		/// <summary>
		/// Converts the value from this unit to some dimension.
		/// </summary>
		/// <param name="AValue">Converted value</param>
		/// <returns>This unit converted to the dimension unit.</returns>
		private object CalculateFrom(object AValue)
		{
			try
			{
				string EvalString = string.Format(expressionFrom, AValue.ToString().Replace(DecimalSeparator,"."));
                object result = Parent.evExpr.Evaluate(EvalString);
				return result;
				
			}
			catch (Exception)
			{
				return AValue;
			}
		}

		/// <summary>
		/// Converts the value from some dimension to this unit (AName).
		/// </summary>
		/// <param name="AValue">Converted value</param>
		/// <param name="AUnitName">Name of the unit.</param>
		/// <returns>The dimension unit converted to this unit.</returns>
		public object ConvertFrom(object AValue, string AUnitName)
		{
			if (AUnitName != string.Empty)
			{
				DimensionUnit UnitFromName = Parent.GetUnitByName(AUnitName);
				if (UnitFromName != null)
				{
					object UnitFrom = UnitFromName.CalculateFrom(AValue);
					object ConvertedValue = CalculateTo(UnitFrom);
					return ConvertedValue;
				}
			}
			return AValue;
		}
		#region IComparable Members

		public int CompareTo(object obj)
		{
			// Compares the other unit's name to this one, which reverses the usual order. A
			// non-DimensionUnit argument throws NullReferenceException.
			return (obj as  DimensionUnit)._Name.CompareTo(name);
		}
		#endregion
	}
	#endregion

	#region DimensionUnits
	/// <summary>
	/// Class for storing information about the selected unit class.
	/// </summary>
	public class DimensionUnits : List<DimensionUnit>, IComparable 
	{
		private DimensionXml owner;
		/// <summary>
		/// Gets or sets a dimension. Get value is readonly.
		/// </summary>
		public DimensionXml _XmlOwner
		{
			get
			{
				return owner;
			}
		}

		private int precision = 5;
		/// <summary>
		/// Gets or sets an element Precision.
		/// </summary>
		public int _Precision
		{
			get
			{
				return precision;
			}
			set
			{
				precision = value;
			}
		}

        private bool visible = true;
		/// <summary>
		/// Gets or sets an element Visible. Get value is readonly.
		/// </summary>
		internal bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		/// <summary>
		/// Defaults to the boxed integer 1. The setter's != compares references, so equal values
		/// boxed separately still count as different.
		/// </summary>
		private object valueToConvert = 1;
		/// <summary>
		/// Gets or sets an element ValueToConvert.
		/// </summary>
		public object _ValueToConvert
		{
			get
			{
				return valueToConvert;
			}
			set
			{
				if (valueToConvert != value)
				{
					valueToConvert = value;
				}
			}
		}

		private string _type = string.Empty;
		/// <summary>
		/// Gets or sets an element Type.
		/// </summary>
		public string _Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		private string convertFromUnit = string.Empty;
		/// <summary>
		/// Gets or sets an element ConvertFromUnit.
		/// </summary>
		public string _ConvertFromUnit
		{
			get
			{
                return convertFromUnit;
			}
			set
			{
				if (convertFromUnit != value)
				{
					convertFromUnit = value;
				}
			}
		}

		private string convertToUnit = string.Empty;
		/// <summary>
		/// Gets or sets an element ConvertToUnit.
		/// </summary>
		public string _ConvertToUnit
		{
			get
			{
                return convertToUnit;
			}
			set
			{
				if (convertToUnit != value)
				{
					convertToUnit = value;
				}
			}
		}
		
		internal XmlNode _SystemNode;
		internal Evaluator evExpr;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="AOwner">The XmlOwner is initialized from this parameter.</param>
		public DimensionUnits( DimensionXml AOwner )
		{
			owner = AOwner;
            // Each unit group owns its own evaluator, and units reach it through Parent.
            evExpr = new Evaluator();
		}

        /// <summary>
        /// This hides List.Add rather than overriding it, so Parent is set only when the call is
        /// made through a DimensionUnits reference.
        /// </summary>
        public void Add(DimensionUnit value)
        {
            value.Parent = this;
            base.Add(value);
        }
		/// <summary>
		/// Gets the unit by the name.
		/// </summary>
		/// <param name="AFullName">The unit name.</param>
		/// <returns>The instance of the DimensionUnit class, or null if the unit is not found.</returns>
		public DimensionUnit GetUnitByName(string AFullName)
		{
			// A name like "Name<start>System<end>" matches on both system and name. A plain name
			// returns the first unit with that name in any system. If the end delimiter is
			// missing, Remove gets -1 and throws.
			if (AFullName != null)
			{
				int pos = AFullName.IndexOf(Consts.classDelimiterStart);
				string system = "";
				string name = AFullName;
				if (pos >= 0)
				{
					system = AFullName.Substring(pos + Consts.classDelimiterStart.Length);
					system = system.Remove(system.IndexOf(Consts.classDelimiterEnd));
					name = AFullName.Substring(0,pos);
					foreach (DimensionUnit unit in this)
					{
						if (unit._System == system && unit._Name == name)
							return unit;
					}
				}
				else
				{
					foreach (DimensionUnit unit in this)
					{
						if (unit._Name == name)
							return unit;
					}
				}
			}
			return null;
		}
		#region IComparable Members

		int IComparable.CompareTo(object obj)
		{
			// Reversed comparison, as in DimensionUnit, so groups sort descending by type.
			return (obj as DimensionUnits)._Type.CompareTo(_Type);
		}

		#endregion
	}
	#endregion

	#region DimensionClass 
	/// <summary>
	/// Class root element of dimension.
	/// </summary>
	public class DimensionClass
	{
		private string fileName;
		/// <summary>
		/// Gets or sets an element FileName.
		/// </summary>
		public string _FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		private string caption;
		/// <summary>
		/// Gets or sets an element Caption.
		/// </summary>
		public string _Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

		internal DimensionXml DimXml;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="AFileName">Parameter initializes the object FileName.</param>
		public DimensionClass( string AFileName )
		{
			fileName = AFileName;
			caption = Path.GetFileNameWithoutExtension(fileName);
			DimXml = new DimensionXml( fileName );
		}
	}
	/// <summary>
	/// Wrapper class for DimensionClass.
	/// </summary>
	public class DimensionClasses : CollectionBase
	{
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		public DimensionClass this[int index]
		{
			get
			{
				return (DimensionClass) List[index];
			}
			set
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// Add the DimenstionClas object.
		/// </summary>
		/// <param name="value">Object to be added to the collection.</param>
		/// <returns>Returns the value added to the collection.</returns>
		public int Add(DimensionClass value)
		{
			return List.Add(value);
		}
		/// <summary>
		/// Determines the index of a specific item in the collection.
		/// </summary>
		/// <param name="value">Item value.</param>
		/// <returns>Returns the position of the object.</returns>
		public int IndexOf(DimensionClass value)
		{
			return List.IndexOf(value);
		}
		/// <summary>
		/// Inserts an item into the collection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert the item.</param>
		/// <param name="value">Object to loading into the collection.</param>
		public void Insert(int index, DimensionClass value)
		{
			List.Insert(index, value);
		}
		/// <summary>
		/// Removes a specific item from the collection.
		/// </summary>
		/// <param name="value">Item:DimensionClass to be deleted.</param>
		public void Remove(DimensionClass value)
		{
			List.Remove(value);
		}
		/// <summary>
		/// ѕроверка на существание объекта в коллекции.
		/// </summary>
		/// <param name="value">Item:DemensionClass to be searh.</param>
		/// <returns>Determines whether the collection contains a specific element.</returns>
		public bool Contains(DimensionClass value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Validation problems only go to the console. The file is then skipped because its
		/// Validity is not Valid.
		/// </summary>
		private void ValidationEventHandler(object sender, ValidationEventArgs e)
		{
			switch (e.Severity)
			{
				case XmlSeverityType.Error:
					Console.WriteLine("Error: {0}", e.Message);
					break;
				case XmlSeverityType.Warning:
					Console.WriteLine("Warning {0}", e.Message);
					break;
			}
		}
		/// <summary>
		/// Loads every *.xml file in the data folder that validates against XMLDimSchema.xsd. Each
		/// valid file is parsed again by DimensionXml, and a file that fails to load throws from
		/// this constructor.
		/// </summary>
		public DimensionClasses()
		{
			// Get full names of all XML files in the specified m_xmlPath
			string[] dirs = Directory.GetFiles(@GetXmlDataFolder(), "*.xml");
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Schemas.Add("", (GetXmlDataFolder() + "XMLDimSchema.xsd"));
			ValidationEventHandler validator = new ValidationEventHandler(ValidationEventHandler);

			foreach (string dir in dirs)
			{
				// One document is reused. Load replaces its content, but the schema set added
				// above is kept for every file.
				document.Load(dir);
				document.Validate(validator);

				if (document.SchemaInfo.Validity == XmlSchemaValidity.Valid)
				{
					DimensionClass DimCl = new DimensionClass(dir);
					this.Add(DimCl);
				}
			}
		}

		/// <summary>
		/// Returns the first group with this type, scanning files in directory order. Null when
		/// nothing matches.
		/// </summary>
		public DimensionUnits GetUnitsByName(string AName)
		{
			foreach (DimensionClass DimCl in this)
			{
				for (int i = 0; i < DimCl.DimXml.Collection.Count; i++)
				{
					if (DimCl.DimXml.Collection[i]._Type == AName)
						return DimCl.DimXml.Collection[i];
				}
			}
			return null;
		}

        private string GetXmlDataFolder()
        {
                string xmlDataFolder = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + "/Xml/";
            return xmlDataFolder;
        }

    }
	#endregion

}
