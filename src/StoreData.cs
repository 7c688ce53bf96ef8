/*
 * Holds a store type together with an index into the goods CSV data.
 */
using UnityEngine;

class StoreData
{
    public EStoreType eType;
    public int nGoodsCSVIndex;
}
