/*
 * Serves a checkable tree page and stores which nodes were checked. Index reads every Trees row,
 * marks it checked when a SaveNodes row refers to it, and builds the nested model rooted at Id 1.
 * SaveNodes replaces the stored selection with the posted ids. The partial-view action renders one
 * node with the address passed alongside it, and all actions share one context that is disposed
 * with the controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using WebApplication1.Models;
using System;
using WebApplication1.Models.ViewModel;

namespace WebApplication1.Controllers
{
    public class TreesController : Controller
    {
        private TreeEntities db = new TreeEntities();

        // GET: Trees
        public ActionResult Index()
        {
            List<Trees> _listTree = db.Trees.ToList();
            List<Treelist> _Treelist = new List<Treelist>();

            foreach (var item in _listTree)
            {
                Treelist treelist = new Treelist();
                treelist.Id = item.Id;
                treelist.ParentId = item.Parent;
                treelist.Name = item.Name;
                // Runs one database query per row to test for a saved selection.
                treelist.Checked = db.SaveNodes.Any(n=>n.NodeID == item.Id);
                // Every node gets ExtraID -1, and imageUrl stays null.
                treelist.ExtraID = -1;
                _Treelist.Add(treelist);
            }
            Class.TreeClasses tree = new Class.TreeClasses();
            // The root id is fixed at 1, so unless exactly one row has Id 1 the view receives an
            // empty Treelist.
            return View(tree.LoadTreeByBindingModel(_Treelist, 1));
        }

        [HttpPost]
        public ActionResult SaveNodes(string[] id, string[] extraid)
        {
         

            // The rows saved before are removed, then each id is saved at once as its own row.
            // Repeated ids add more rows, and rows saved before a non-numeric id stay stored.
            db.SaveNodes.RemoveRange(db.SaveNodes);
            // A null id array counts as no selection, so all saved rows are just cleared; extraid
            // is never read.
            foreach (string NodeID in id ?? new string[0])
            {
                SaveNodes save = new SaveNodes();
                
                save.NodeID =int.Parse(NodeID);
                db.SaveNodes.Add(save);
                db.SaveChanges();
            }
            // This final save commits the removal when no ids were posted.
            db.SaveChanges();

            return View();
        }

        public ActionResult CreatePartialViewByTreeListModel(Treelist _Tree,string AddressSelectedNode)
        {
            ViewBag.AddressSelectedNode = AddressSelectedNode;
            return PartialView(_Tree);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
