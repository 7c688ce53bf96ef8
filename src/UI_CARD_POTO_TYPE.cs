/// <summary>
/// What the card photo screen opens on, as its first parameter (the photo kinds of
/// ECardPhotoType): the cards of a lottery, given as the second parameter.
/// </summary>
public enum UI_CARD_POTO_TYPE
{
    UI_CP_Card = (int)ECardPhotoType.CPT_LotteryCard,
}
