/*
 * Builds a nested tree from a flat list of nodes linked by parent id, starting at a chosen root
 * id. The public method finds the root in the list and hands off to a private recursive method
 * that collects children level by level. The root returned is the same object as in the input
 * list, while every descendant is a fresh copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WebApplication1.Models.ViewModel;

namespace WebApplication1.Class
{
    public class TreeClasses
    {
        public Treelist LoadTreeByBindingModel(List<Treelist> _Treelist, int RootID)
        {
            Treelist trees = new Treelist();
            // If the root id matches no entry, or more than one (for example two entries with Id
            // 1), an empty Treelist is returned with TreeListItm left null.
            if ((from n in _Treelist where n.Id == RootID select n).Count() != 1)
            {
                return trees;
            }
            trees = (from n in _Treelist where n.Id == RootID select n).FirstOrDefault();
            trees.TreeListItm = TreelistChild(_Treelist, RootID);
            if ((from n in _Treelist where n.ParentId == RootID select n).Count() > 0)
            {
                trees.HasChildren = true;
            }
            else
            {
                trees.HasChildren = false;
            }

            return trees;
        }

        private List<Treelist> TreelistChild(List<Treelist> _MainTreeList, int Parent)
        {
            List<Treelist> _ReturnTreelist = new List<Treelist>();
            // Each call scans the whole list for entries whose ParentId equals Parent, so children
            // keep the input list's order.
            List<Treelist> ChildItem = (from n in _MainTreeList where n.ParentId == Parent select n).ToList();
            if (ChildItem.Count > 0)
            {
                foreach (Treelist item in ChildItem)
                {
                    // Fields are copied one by one into a new node, so the input entry's own
                    // TreeListItm is never used.
                    Treelist treelst = new Treelist();
                    treelst.Checked = item.Checked;
                    
                    if ((from n in _MainTreeList where n.ParentId == item.Id select n).Count() > 0)
                    {
                        treelst.HasChildren = true;
                      
                    }
                    else
                    {
                        treelst.HasChildren = false;
                    }

                    treelst.Id = item.Id;
                    treelst.ExtraID = item.ExtraID;
                    treelst.imageUrl = item.imageUrl;
                    treelst.Name = item.Name;
                    treelst.ParentId = item.ParentId;
                    // Recursion gives every copied node a list, which is empty rather than null
                    // for a leaf.
                    treelst.TreeListItm = TreelistChild(_MainTreeList, item.Id);
                    _ReturnTreelist.Add(treelst);
                }
            }

            return _ReturnTreelist;
        }
    }
}
