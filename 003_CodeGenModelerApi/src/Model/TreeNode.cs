/*
 * Builds a tree of nodes from a package for navigation, down to a given depth. Build creates the
 * root node and starts the recursion with the package's own sorting, or with name sorting when
 * none is set. Each level keeps only the visible elements of tree-worthy types and orders them. It
 * then recurses into child packages with the depth reduced by one.
 */
using CodeGen.Model;
using Yellicode.Core;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace CodeGen.Modeler.Api.Model
{
    public class TreeNode
    {
        public ICollection<TreeNode> Children { get; set; }
        public ElementType ElementType { get; set; }
        /// <summary>
        /// Set even when Children is not loaded, so a client can tell whether a node can expand.
        /// </summary>
        public bool HasChildren { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class TreeNodeBuilder
    {
        public static TreeNode Build(IPackage package, int depth)
        {
            if (package == null)
                return null;

            TreeNode loadedNode = CreateTreeNode(package);
            PackageSortingKind sorting = package.Sorting ?? PackageSortingKind.Name;
            BuildPackageRecursive(loadedNode, package, sorting, depth);
            return loadedNode;
        }

        static void BuildPackageRecursive(TreeNode packageTreeNode, IPackage package, PackageSortingKind sorting, int depth)
        {
            var packagedElements = package.PackagedElements?
                .WhereIsVisible(false)
                .Where(NeedsTreeNode)
                .ToList();

            // Children stays null when there are no eligible elements.
            if (packagedElements == null || packagedElements.Count == 0)
            {
                packageTreeNode.HasChildren = false;
                return;
            }

            packageTreeNode.HasChildren = true;
            // HasChildren is set before this check. So at depth 0, a package with eligible
            // elements reports true but gets no Children. With depth 1, the root gets its
            // children, and each child package gets only its flag. A negative depth never equals
            // 0, so the whole subtree is loaded.
            if (depth == 0)
                return;

            var childNodes = new List<TreeNode>();
            foreach (var child in packagedElements.OrderBy(op => op, PackageableElementComparer.Create(sorting)))
            {
                TreeNode childTreeNode = CreateTreeNode(child);
                childNodes.Add(childTreeNode);
                if (child.IsPackage())
                {
                    var childPackage = (IPackage)child;
                    // A child package's own sorting overrides the inherited one for its contents;
                    // otherwise the parent's sorting carries down.
                    BuildPackageRecursive(childTreeNode, childPackage, childPackage.Sorting ?? sorting, depth - 1);
                }
            }
            packageTreeNode.Children = childNodes;
        }

        static TreeNode CreateTreeNode(IPackageableElement packageableElement)
        {
            return new TreeNode
            {
                Id = packageableElement.Id,
                Name = packageableElement.Name,
                ElementType = packageableElement.ElementType
            };
        }


        /// <summary>
        /// Only these eight element types appear in the tree; all others are dropped before
        /// sorting.
        /// </summary>
        static bool NeedsTreeNode(IPackageableElement packageableElement)
        {
            switch (packageableElement.ElementType)
            {
                case ElementType.Package:
                case ElementType.Class:
                case ElementType.Enumeration:
                case ElementType.Interface:
                case ElementType.Stereotype:
                case ElementType.Profile:
                case ElementType.PrimitiveType:
                case ElementType.DataType:
                    return true;
                default:
                    return false;
            }
        }
    }
}
