/*
 * Market kinds 1 to 6, plus ESMT_TrainingBook set apart at 0x3E8, which is 1000.
 */
using UnityEngine;

internal enum ESMaketType
{
    ESMT_Stone = 1,
    ESMT_Guild = 2,
    ESMT_Dispatch = 3,
    ESMT_KaKao = 4,
    ESMT_Holiday = 5,
    ESMT_Equipment = 6,
    ESMT_TrainingBook = 0x3E8
}
