/*
 * Generic tree in which each node holds its value, its children and a link to its parent. A tree
 * is built node by node with AddChild or from an ITreeSource by LoadData, which takes the root
 * value and then recursively asks the source for each node's children. Traverse and Flatten walk
 * depth-first, root before children, and AsString prints one line per node indented by depth.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace GalviDex.Base
{
    public class WTTree<T>
    {
        public T Value { get; private set; }
        public WTTree<T> this[int i] => _children[i];
        public WTTree<T> Parent { get; private set; }

        public WTTree<T> GetThisOrParent(Func<T, bool> parentCriteria)
        {
            // Walks upward to the first node that meets the criteria. If none does, returns
            // null.
            return parentCriteria(Value) ? this : Parent?.GetThisOrParent(parentCriteria);
        }

        protected WTTree<T> Root => IsRoot ? this : Parent.Root;
        public bool IsRoot => Parent == null;

        public List<T> Values => _children.Select(node => node.Value).ToList();
        public ReadOnlyCollection<WTTree<T>> Children => _children.AsReadOnly();
        readonly List<WTTree<T>> _children = new List<WTTree<T>>();
        
        public WTTree(T value)
        {
            Value = value;
        }

        /// <summary>
        /// Builds the whole tree eagerly; a source that lists a node among its own descendants
        /// recurses without end.
        /// </summary>
        public WTTree(ITreeSource<T> values) => LoadData(values);
        
        /// <summary>
        /// Replaces the root value but keeps existing children, so on a filled tree the source's
        /// children are appended beside the old ones.
        /// </summary>
        public void LoadData(ITreeSource<T> values)
        {
            Value = values.GetRoot();
            AddSubTree(this, values);

        }

        private void AddSubTree(WTTree<T> parentNode, ITreeSource<T> values)
        {
            foreach (WTTree<T> node in parentNode.AddChildren(values.GetChildren(parentNode.Value).ToArray()))
            {
                AddSubTree(node, values);
            }
        }

        public WTTree<T> AddChild(T value)
        {
            var nextNode = new WTTree<T>(value) { Parent = this };
            _children.Add(nextNode);
            return nextNode;
        }

        /// <summary>
        /// Attaches to the given parent, not to this node; the instance it is called on plays no
        /// part.
        /// </summary>
        public WTTree<T> InsertChild(WTTree<T> parent, T value)
        {
            var nextNode = new WTTree<T>(value) { Parent = parent };
            parent._children.Add(nextNode);
            return nextNode;
        }

        /// <summary>
        /// ToArray forces every child to be added now; the Select alone would add nothing until
        /// enumerated.
        /// </summary>
        public WTTree<T>[] AddChildren(params T[] values) => values.Select(AddChild).ToArray();

        /// <summary>
        /// Compares nodes by reference, and the removed node keeps its Parent link.
        /// </summary>
        public bool RemoveChild(WTTree<T> node) => _children.Remove(node);

        public void Traverse(Action<T> action)
        {
            action(Value);
            foreach (var child in _children)
                child.Traverse(action);
        }

        /// <summary>
        /// Union drops duplicates, so equal values at different nodes appear once; e.g. root 1 with
        /// children 1 and 2 yields 1, 2.
        /// </summary>
        public IEnumerable<T> Flatten()
        {
            return new[] { Value }.Union(
                _children.SelectMany(x => x.Flatten()));
        }

        public override string ToString()
        {
            return $"{(IsRoot ? "Root" : "Node")}({Value})({Children.Count})";
        }

        public string AsString()
        {
            return GetStrings(new StringBuilder()).ToString();
        }

        /// <summary>
        /// Each level adds 4 spaces: root at 0, children at 4, grandchildren at 8.
        /// </summary>
        private StringBuilder GetStrings(StringBuilder sb, int indent = 0)
        {
            NodeAsString(sb, this, indent);
            foreach (var child in Children)
            {
                child.GetStrings(sb, indent + 4);
            }
            return sb;
        }

        private void NodeAsString(StringBuilder sb, WTTree<T> node, int indent)
        {
            sb.Append(' '.Repeat(indent));
            sb.Append(node);
            sb.AppendLine(":");
        }
    }
}
