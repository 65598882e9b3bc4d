/*
 * Models an import hierarchy in three levels: lorsaTecImportGroups is a list of
 * lorsaTecImportGroup, and each group is a list of lorsaTecImportSequence items that carry a name
 * and a path. Both collections derive from the non-generic CollectionBase and wrap its inner List
 * with typed Add, AddNew, Insert, Remove, Contains, IndexOf and an int indexer, so callers see
 * typed items while storage stays object-based. Only the group keeps a back-reference: its Add,
 * AddNew and Insert set each sequence's Parent to the group before storing it. The outer groups
 * list stores groups with no link back to itself.
 */
using System;
using System.Collections;

namespace DordaVik
{

    //#########################################################################
    //#########################################################################
    // SEQUENCE
    //#########################################################################
    //#########################################################################
    public class lorsaTecImportSequence
    {
        private string m_strSequenceName;
        private string m_strSequencePath;
        public string SequenceName{get{return m_strSequenceName;} set{m_strSequenceName = value;}}
        public string SequencePath { get { return m_strSequencePath; } set { m_strSequencePath = value; } }

        private string ClassCode = "247";
        /// <summary>
        /// Set by lorsaTecImportGroup when it adds or inserts the sequence; the indexer setter and
        /// Remove do not change it.
        /// </summary>
        private lorsaTecImportGroup mobjParentCollection;

        //#########################################################################
        // AddImportSequence / Constructor
        //#########################################################################
        public lorsaTecImportSequence() : base() { }
        /// <summary>
        /// Only the name is set; SequencePath and Parent stay null until assigned or until a group
        /// stores the sequence.
        /// </summary>
        public lorsaTecImportSequence(string strSequenceName) { m_strSequenceName = strSequenceName; }

        /// <summary>
        /// Plain get and set with no checks; assigning Parent here does not add the sequence to
        /// that group's list, so a hand-set Parent and actual membership can differ.
        /// </summary>
        public lorsaTecImportGroup Parent
        {
            get { return mobjParentCollection; }
            set { mobjParentCollection = value; }
        }
    }

    //#########################################################################
    //#########################################################################
    // GROUP
    //#########################################################################
    //#########################################################################
    public class lorsaTecImportGroup : CollectionBase
    {
        private string m_strGroupName;
        private string m_strGroupPath;
        public string GroupPath { get { return m_strGroupPath; } set { m_strGroupPath = value; } }
        public string GroupName { get { return m_strGroupName; } set { m_strGroupName = value; } }

        //#########################################################################
        // AddImportSequence / Constructor
        //#########################################################################
        public lorsaTecImportGroup() : base() { }
        /// <summary>
        /// The name is the only state set here; the list starts empty and GroupPath stays null.
        /// </summary>
        public lorsaTecImportGroup(string strGroupName) { m_strGroupName = strGroupName; }


        //#########################################################################
        // AddImportSequence / indexer
        //#########################################################################


        public int Add(lorsaTecImportSequence sequence)
        {
            // Parent is set before the list add, so a null sequence throws here and nothing is
            // stored; the return value is the index the item got, e.g. 0 for the first sequence
            // added to an empty group.
            sequence.Parent = this;
            return List.Add(sequence);
        }

        public int AddNew(string sequenceName)
        {
            // Creates and links the sequence in one call; the caller gets only its index and
            // reaches the new object through the indexer.
            lorsaTecImportSequence o = new lorsaTecImportSequence(sequenceName);
            o.Parent = this;
            return List.Add(o);
        }

        public void Insert(int index, lorsaTecImportSequence sequence)
        {
            sequence.Parent = this;
            // Inserting shifts the item at index and all later ones up by one, so indices returned
            // by earlier Add calls may no longer point at the same sequence.
            List.Insert(index, sequence);
        }

        public void Remove(lorsaTecImportSequence sequence)
        {
            // The inner list removes by equality and takes out only the first match, so a sequence
            // added twice stays listed once.
            List.Remove(sequence);
        }


        public bool Contains(lorsaTecImportSequence sequence)
        {
            return List.Contains(sequence);
        }

        public int IndexOf(lorsaTecImportSequence sequence)
        {
            // Returns -1 when the sequence is not in this group.
            return List.IndexOf(sequence);
        }

        public lorsaTecImportSequence this[int index]
        {
            // The cast holds for items stored through these typed methods; an index outside
            // 0..Count-1 throws rather than returning null.
            get { return (lorsaTecImportSequence)List[index]; }
            set { List[index] = value; }
        }
    }

    //#########################################################################
    //#########################################################################
    // GROUPS
    //#########################################################################
    //#########################################################################
    public class lorsaTecImportGroups : CollectionBase
    {
        private string m_strGroupsName;
        public string GroupsName { get { return m_strGroupsName; } set { m_strGroupsName = value; } }

        //#########################################################################
        // Constructor
        //#########################################################################
        public lorsaTecImportGroups() : base() { }
        public lorsaTecImportGroups(string strGroupsName) { m_strGroupsName = strGroupsName; }


        //#########################################################################
        // AddNew / indexer
        //#########################################################################


        public int Add(lorsaTecImportGroup group)
        {
            // Unlike the group's Add, nothing links the stored group back to this collection.
            return List.Add(group);
        }

        public int AddNew(string groupName)
        {
            lorsaTecImportGroup o = new lorsaTecImportGroup(groupName);
            // The new group is empty; the return value is its index in this list.
            return List.Add(o);
        }

        public void Insert(int index, lorsaTecImportGroup group)
        {
            List.Insert(index, group);
        }

        public void Remove(lorsaTecImportGroup group)
        {
            List.Remove(group);
        }


        public bool Contains(lorsaTecImportGroup group)
        {
            return List.Contains(group);
        }

        public int IndexOf(lorsaTecImportGroup group)
        {
            // Returns -1 when the group is not in this list.
            return List.IndexOf(group);
        }

        public lorsaTecImportGroup this[int index]
        {
            get { return (lorsaTecImportGroup)List[index]; }
            // Replaces the group at index with no check on the old or new value.
            set { List[index] = value; }
        }
    }
}
