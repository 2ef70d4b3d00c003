// Stand-in for EnhancedUI's EnhancedScroller: a list whose cell views its delegate makes; every cell is made active at once (no scrolling or recycling by view), and cell views of a reload are reused by identifier.
using System.Collections.Generic;
using UnityEngine;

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
		public IEnhancedScrollerDelegate Delegate;

		public float scrollPositionFactor;

		private List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();

		private List<EnhancedScrollerCellView> recycledCellViews = new List<EnhancedScrollerCellView>();

		public int StartCellViewIndex
		{
			get { return activeCellViews.Count > 0 ? activeCellViews[0].cellIndex : 0; }
		}

		/// <summary>
		/// In this stub the factor is only stored and GetCellViewSize is never called, unlike
		/// EnhancedScroller, which uses the sizes to lay out cells and scrolls to the given
		/// normalized position.
		/// </summary>
		public void ReloadData(float scrollPositionFactor = 0f)
		{
			this.scrollPositionFactor = scrollPositionFactor;
			foreach (EnhancedScrollerCellView cellView in activeCellViews)
			{
				if (cellView != null)
				{
					cellView.active = false;
					cellView.gameObject.SetActive(false);
					recycledCellViews.Add(cellView);
				}
			}
			activeCellViews.Clear();
			if (Delegate == null)
			{
				return;
			}
			int count = Delegate.GetNumberOfCells(this);
			for (int i = 0; i < count; i++)
			{
				EnhancedScrollerCellView cellView = Delegate.GetCellView(this, i, i);
				cellView.dataIndex = i;
				cellView.cellIndex = i;
				cellView.active = true;
				activeCellViews.Add(cellView);
			}
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			EnhancedScrollerCellView cellView = null;
			for (int i = 0; i < recycledCellViews.Count; i++)
			{
				if (recycledCellViews[i] != null && recycledCellViews[i].cellIdentifier == cellPrefab.cellIdentifier)
				{
					cellView = recycledCellViews[i];
					recycledCellViews.RemoveAt(i);
					break;
				}
			}
			if (cellView == null)
			{
				cellView = Instantiate(cellPrefab, transform);
			}
			cellView.gameObject.SetActive(true);
			return cellView;
		}

		public EnhancedScrollerCellView GetCellViewAtDataIndex(int dataIndex)
		{
			foreach (EnhancedScrollerCellView cellView in activeCellViews)
			{
				if (cellView.dataIndex == dataIndex)
				{
					return cellView;
				}
			}
			return null;
		}

		public void RefreshActiveCellViews()
		{
			foreach (EnhancedScrollerCellView cellView in activeCellViews)
			{
				cellView.RefreshCellView();
			}
		}
	}

	public class EnhancedScrollerCellView : MonoBehaviour
	{
		public string cellIdentifier;

		public int cellIndex;

		public int dataIndex;

		public bool active;

		public virtual void RefreshCellView()
		{
		}
	}
}
