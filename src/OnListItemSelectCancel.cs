/*
 * Delegate type with the same list-of-int signature, used for cancelled selections.
 */
using System.Collections.Generic;
public delegate void OnListItemSelectCancel(List<int> selectCardList);
