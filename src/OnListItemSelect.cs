/*
 * Delegate type whose handlers receive the selected items as a list of ints.
 */
using System.Collections.Generic;

public delegate void OnListItemSelect(List<int> selectCardList);
