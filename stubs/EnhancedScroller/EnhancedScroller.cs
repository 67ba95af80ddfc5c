// Stand-in for EnhancedScroller: a looping carousel that keeps every cell active, with no scrolling view.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int i]
        {
            get { return items[i]; }
            set { items[i] = value; }
        }

        public void Add(T item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { linear }

        // How many copies of the source list the data holds.
        public int dataNumberMuti = 3;
        // Index in activeCellViews of the centred cell, and of the cell a jump is heading to.
        public int centerNumber;
        public int centerDestNumber;
        public SmallList<EnhancedScrollerCellView> activeCellViews = new SmallList<EnhancedScrollerCellView>();
        public event Action<int> DragEndEvent;

        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate { get; set; }

        // Builds one active cell per data index from the delegate; does nothing while no delegate is set.
        public void ReloadData()
        {
            if (Delegate == null)
            {
                return;
            }
            for (int i = 0; i < activeCellViews.Count; i++)
            {
                activeCellViews[i].active = false;
                recycled.Add(activeCellViews[i]);
            }
            activeCellViews.Clear();
            int n = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < n; i++)
            {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                cell.dataIndex = i;
                cell.cellIndex = i;
                cell.active = true;
                activeCellViews.Add(cell);
                cell.RefreshCellView();
            }
            foreach (EnhancedScrollerCellView cell in recycled)
            {
                cell.gameObject.SetActive(false);
            }
            centerNumber = Mathf.Clamp(centerNumber, 0, Mathf.Max(0, n - 1));
            centerDestNumber = Mathf.Clamp(centerDestNumber, 0, Mathf.Max(0, n - 1));
        }

        public void RefreshActiveCellViews()
        {
            for (int i = 0; i < activeCellViews.Count; i++)
            {
                activeCellViews[i].RefreshCellView();
            }
        }

        // A recycled cell made from the same prefab identifier, or a new copy of the prefab under this scroller.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = recycled.Find(c => c && c.cellIdentifier == cellPrefab.cellIdentifier);
            if (cell != null)
            {
                recycled.Remove(cell);
            }
            else
            {
                cell = Instantiate(cellPrefab);
                cell.transform.SetParent(transform, false);
            }
            cell.gameObject.SetActive(true);
            return cell;
        }

        // The same source item in the middle copy of the data.
        public int CircleDataIndex(int dataIndex)
        {
            int size = activeCellViews.Count / Mathf.Max(1, dataNumberMuti);
            return size > 0 ? dataNumberMuti / 2 * size + dataIndex % size : dataIndex;
        }

        // Centres that cell after tweenTime seconds (unscaled), then calls jumpComplete.
        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing, TweenType tweenType, float tweenTime, Action jumpComplete)
        {
            centerDestNumber = dataIndex;
            DOVirtual.DelayedCall(tweenTime, () =>
            {
                centerNumber = dataIndex;
                if (jumpComplete != null)
                {
                    jumpComplete();
                }
            }).target = this;
        }

        public void SendDragEndEvent(int index)
        {
            if (DragEndEvent != null)
            {
                DragEndEvent(index);
            }
        }
    }
}
