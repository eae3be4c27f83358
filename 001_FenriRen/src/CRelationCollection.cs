using System.Collections;
using TalbeNix;

namespace FenriRen
{
	/// <summary>
	/// The relations of &lt;basePath&gt;\rel.xml, found by their description, the text that the
	/// relation lists show in their first column.
	/// </summary>
	public class CRelationCollection
	{
		private Hashtable relations = new Hashtable();
		private int count = 0;

		/// <summary>
		/// Reads rel.xml of the current base path; null when it cannot be read, because then the
		/// reader gives back a one-cell table holding its message instead of relations.
		/// </summary>
		public static CRelationCollection GetRelationCollection()
		{
			string[,] table = XMLProcessing.getRelationsEntries(SharedData.relations_basePath + @"\rel.xml");
			if(table == null || table.GetLength(1) < CRelation.Fields.Length)
				return null;
			CRelationCollection collection = new CRelationCollection();
			// Row 0 is the reader's header slot; the relations start at row 1.
			for(int i = 1; i < table.GetLength(0); i++)
			{
				CRelation relation = new CRelation(table, i);
				if(!collection.relations.ContainsKey(relation["Description"]))
					collection.relations.Add(relation["Description"], relation);
				collection.count++;
			}
			return collection;
		}

		public int Count
		{
			get
			{
				return count;
			}
		}

		public CRelation GetRelationByName(string name)
		{
			return (CRelation)relations[name];
		}
	}

	/// <summary>
	/// One relation of rel.xml; its fields are read by name, e.g. ["Direction"] gives "IN" or
	/// "OUT".
	/// </summary>
	public class CRelation
	{
		// The column order of XMLProcessing.getRelationsEntries.
		public static readonly string[] Fields = {"ID", "Folder", "Direction", "PartnerILN", "DocumentType",
			"DocumentVersion", "DocumentStandard", "DocumentTest", "Test", "Description", "Form", "Blocked",
			"Encoding", "Endline"};
		private Hashtable values = new Hashtable();

		public CRelation(string[,] table, int row)
		{
			for(int i = 0; i < Fields.Length; i++)
				values[Fields[i]] = table[row, i];
		}

		public string this[string field]
		{
			get
			{
				return (string)values[field];
			}
		}
	}
}
