/*
 * Sorts an ObservableCollection in place with a Comparison delegate. It moves the existing items
 * instead of rebuilding the collection, so bound views get move notifications rather than a reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SyvoRix.CodeSMART.Features.CodeMap.CodeMapPresenter {
	static class Extensions {
		/// <summary>
		/// Sorts the collection in place, moving each item to its ordered position
		/// </summary>
		public static void SortCollection<T>(this ObservableCollection<T> collection, Comparison<T> comparison) {
			var comparer = new ComparisonComparer<T>(comparison);
			// A sorted snapshot is built first, so the moves below never change the order being
			// followed.
			var temporaryOrderedResultsList = collection.OrderBy(i => i, comparer).ToList();
			for (var idx = 0; idx < temporaryOrderedResultsList.Count(); ++idx) {
				// Each item is moved from its current index to its sorted one. For example,
				// [c,a,b] becomes [a,c,b] and then [a,b,c]. IndexOf finds the first equal item, so
				// equal duplicates can map to the same slot.
				collection.Move(collection.IndexOf(temporaryOrderedResultsList[idx]), idx);
			}
		}

		/// <summary>
		/// Lets OrderBy, which needs an IComparer, use the Comparison delegate.
		/// </summary>
		private sealed class ComparisonComparer<T> : IComparer<T> {
			private readonly Comparison<T> comparison;

			public ComparisonComparer(Comparison<T> comparison) {
				this.comparison = comparison;
			}

			public int Compare(T x, T y) {
				return this.comparison(x, y);
			}
		}
	}
}
