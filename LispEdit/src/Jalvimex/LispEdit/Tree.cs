/*
 * A generic tree node that is itself the list of its children and carries one Data value. Insert,
 * Add and the indexer setter set the child's Parent to this node; RemoveAt, Remove, Clear and the
 * setter clear the Parent of the child they drop. Replace, ReplaceMe and GetMeIndex rely on that
 * Parent link to find a node within its parent's list. Lookups compare node references.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Jalvimex.LispEdit
{
    public class Tree<T> : IList<Tree<T>>
    {
        #region Properties
        /// <summary>
        /// Subclasses that edit this list directly bypass the Parent updates done by the public
        /// members.
        /// </summary>
        protected List<Tree<T>> Items;

        public Tree<T> Parent { get; private set; }

        public T Data { get; set; }
        #endregion

        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tree(T data)
        {
            Items = new List<Tree<T>>();
            Data = data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(Tree<T> item)
        {
            return Items.IndexOf(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, Tree<T> item)
        {
            // The item is not removed from any earlier parent's list, so it may stay listed there
            // while its Parent points here.
            item.Parent = this;
            Items.Insert(index, item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            Items[index].Parent = null;
            Items.RemoveAt(index);
        }

        public Tree<T> this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Items[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The old child is detached before the new one's Parent is set, so assigning the
                // same node at its own index keeps its Parent.
                Items[index].Parent = null;
                value.Parent = this;
                Items[index] = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(Tree<T> item)
        {
            item.Parent = this;
            Items.Add(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            foreach (var item in Items)
            {
                // Every child is detached before the list is emptied.
                item.Parent = null;
            }

            Items.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(Tree<T> item)
        {
            return Items.Contains(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(Tree<T>[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Items.Count; }
        }

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(Tree<T> item)
        {
            var result = Items.Remove(item);
            // Parent is cleared only when the item was actually found and removed.
            if (result) item.Parent = null;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<Tree<T>> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FindIndex(Predicate<Tree<T>> match)
        {
            return Items.FindIndex(match);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Replace(Tree<T> oldItem, Tree<T> newItem)
        {
            // Finds the first child that is the same reference as oldItem and throws if there is
            // none.
            var index = Items.FindIndex(a => a == oldItem);
            if (index == -1) throw new KeyNotFoundException("$ 未找到");
            // Goes through the indexer, so the old child loses its Parent and the new one gains
            // this node.
            this[index] = newItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReplaceMe(Tree<T> newItem)
        {
            // A root node has no parent to be replaced in, so it throws.
            if (Parent == null) throw new KeyNotFoundException("不含父级");
            Parent.Replace(this, newItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMeIndex()
        {
            if (Parent == null) throw new KeyNotFoundException("不含父级");
            // Returns -1 if the parent's list no longer holds this exact reference.
            return Parent.FindIndex(a => a == this);
        }


        public Tree<T> First
        {
            // Throws on a node with no children, as Last does; there, Count - 1 is -1.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Items[0]; }
        }


        public Tree<T> Last
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Items[Count - 1]; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Shows the number of children and the Data value.
            return string.Format("(doc count ={0} value={1})", Count, Data);
        }
        #endregion
    }
}
