namespace RaldaZa { 
	using System; 
	using System.Collections; 

	/// <summary>
	/// Languages keyed by ID + version, kept sorted by key. The int indexer gives the language at
	/// a list position, the same order as enumerating the group.
	/// </summary>
	public class lorsaTecLanguageGroup : SortedList { 
		private string mstrGroupName;

		public lorsaTecLanguageGroup() : base() { 
		} 

		public lorsaTecLanguageGroup(string strGroupName) : base() { 
			mstrGroupName = strGroupName;
		} 

		public lorsaTecLanguage this[int index] { 
			get { return (lorsaTecLanguage)GetByIndex(index); }
		} 
	} 
}    
