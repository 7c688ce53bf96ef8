/*
 * Renders each selected card into a PNG file, one card at a time. Start waits for the Game
 * instance and the card CSV, fills a queue of card IDs according to CaptureMode, and creates the
 * card UI and the output folder. Update puts the next ID on the card UI only after the previous
 * card was saved, and every 101 frames it starts SavePng. SavePng waits two seconds, renders
 * m_kCamera into an off-screen texture of CaptureWidth by CaptureHeight, and writes it under the
 * card's name. The _savedInThisFrame flag is the handshake between Update and SavePng.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class CardCapture : MonoBehaviour
{
    // 卡牌截屏类型
    public enum CaptureType
    {
        SingleCard,         // 单卡捕获
        AllCards,           // 全部卡牌捕获
        Diamond,            // 钻石卡
        Gold,               // 金卡
        Silver,             // 银卡
        Black,              // 黑卡
        White               // 白卡
    }

    // 卡牌进阶等级
    public enum CardAdvancedLevelType
    {
        Lv0,
        Lv1,
        Lv2,
        Lv3
    }

    /// <summary>
    /// Read only once in Start, so changing it later does not change the queue.
    /// </summary>
    public CaptureType                              CaptureMode = CaptureType.SingleCard;
    /// <summary>
    /// Used only in SingleCard mode.
    /// </summary>
    public int                                      SingleCardId = 1;
    public CardAdvancedLevelType                    CardAdvancedLevel = CardAdvancedLevelType.Lv0;
    /// <summary>
    /// Pixel size of both the render texture and the saved PNG.
    /// </summary>
    public int                                      CaptureWidth = 343;
    public int                                      CaptureHeight = 483;

    /// <summary>
    /// Card IDs still to capture; Update removes them from the front.
    /// </summary>
    private List<int>                               _CardIds = new List<int>();
    private int                                     _currentCardId = -1;
    /// <summary>
    /// ID of the last card SavePng handled; it starts equal to _currentCardId, so no capture
    /// happens before a card is shown.
    /// </summary>
    private int                                     _lastCardId = -1;
    private UIRemoteCard                            _remoteCard;
    private bool                                    _updatedInThisFrame = false;
    /// <summary>
    /// True when the shown card has been saved or none has been shown yet; it starts true, so
    /// Update loads the first card immediately.
    /// </summary>
    private bool                                    _savedInThisFrame = true;
    private string                                  _cardImagesPath;
   
    // 渲染截屏的摄像头
    public Camera m_kCamera = null;      

    // 间隔时间计数
    private float fTime = 0.0f; 

	IEnumerator Start()
    {
        // Game.Instance() is dereferenced below, so a Game component is added to this object when
        // none exists.
        if (Game.Instance() == null)
        {
            gameObject.AddComponent<Game>();
        }

        while (!Game.Instance().IsInitialized)
        {
            yield return null;
        }

        AssetResource _asset = null;
        // Polls once per frame until the card CSV asset is preloaded, then hands its text to
        // CSVCard before any CSVCard.Instance() lookup.
        while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCard"))
        {
            yield return null;
        }
        CSVCard._asset = _asset.Asset as TextAsset;

        switch (CaptureMode)
        {
            case CaptureType.SingleCard:
                {
                    _CardIds.Add(SingleCardId);
                }
                break;
            case CaptureType.AllCards:
                {
                    foreach (KeyValuePair<int, CSVCard.Item> cardPair in CSVCard.Instance().m_kItems)
                    {
                        _CardIds.Add(cardPair.Key);
                    }
                }
                break;
            // Quality values per tier: Diamond 5, Gold 4, Silver 3, Black 2, White 1; each tier
            // also skips rows whose nUncommon is 2 or 3.
            case CaptureType.Diamond:
                {
                    foreach (var kvp in CSVCard.Instance().m_kItems)
                    {
                        CSVCard.Item cItem = kvp.Value;
                        if (cItem.nQuality == 5 && cItem.nUncommon != 2 && cItem.nUncommon != 3)
                        {
                            _CardIds.Add(kvp.Key);
                        }
                    }
                }
                break;
            case CaptureType.Gold:
                {
                    foreach (var kvp in CSVCard.Instance().m_kItems)
                    {
                        CSVCard.Item cItem = kvp.Value;
                        if (cItem.nQuality == 4 && cItem.nUncommon != 2 && cItem.nUncommon != 3)
                        {
                            _CardIds.Add(kvp.Key);
                        }
                    }
                }
                break;
            case CaptureType.Silver:
                {
                    foreach (var kvp in CSVCard.Instance().m_kItems)
                    {
                        CSVCard.Item cItem = kvp.Value;
                        if (cItem.nQuality == 3 && cItem.nUncommon != 2 && cItem.nUncommon != 3)
                        {
                            _CardIds.Add(kvp.Key);
                        }
                    }
                }
                break;
            case CaptureType.Black:
                {
                    foreach (var kvp in CSVCard.Instance().m_kItems)
                    {
                        CSVCard.Item cItem = kvp.Value;
                        if (cItem.nQuality == 2 && cItem.nUncommon != 2 && cItem.nUncommon != 3)
                        {
                            _CardIds.Add(kvp.Key);
                        }
                    }
                }
                break;
            case CaptureType.White:
                {
                    foreach (var kvp in CSVCard.Instance().m_kItems)
                    {
                        CSVCard.Item cItem = kvp.Value;
                        if (cItem.nQuality == 1 && cItem.nUncommon != 2 && cItem.nUncommon != 3)
                        {
                            _CardIds.Add(kvp.Key);
                        }
                    }
                }
                break;
            // An unknown mode leaves the queue empty, so nothing is captured.
            default:
                Debug.LogError("Invalid card capture type!");
                break;
        }

        _remoteCard = UICardFactory.GetUIRemoteCard();
        _remoteCard.transform.parent = gameObject.transform;
        // Scales the card up by 1/0.6, about 1.67 times.
        _remoteCard.transform.localScale = Vector3.one / 0.6f;
        _remoteCard.gameObject.SetActive(true);

        // Output folder _CardCapture sits two directories above Application.dataPath and is
        // created if missing.
        _cardImagesPath = Path.GetFullPath(Application.dataPath + "/../../_CardCapture/");
        if (!Directory.Exists(_cardImagesPath))
        {
            Directory.CreateDirectory(_cardImagesPath);
        }

        m_kCamera.gameObject.transform.localPosition += new Vector3(0, 0, -0.5f);
    }
	
    void Update()
    {
        if (Game.Instance() == null || !Game.Instance().IsInitialized)
        {
            return;
        }

        var tmp = GameObject.Find("UI_CommandHelper_Prefab(Clone)");
        if (tmp != null && tmp.activeSelf)
        {
            tmp.SetActive(false);
        }
        
        // Counts frames, not seconds: fTime must exceed 100 and is then reset, so SavePng starts
        // every 101 frames. At 60 fps that is about 1.7 s, shorter than SavePng's 2 s wait, so
        // runs can overlap.
        fTime++;
        if (fTime > 100) 
        {
            fTime = 0;
            StartCoroutine("SavePng");
        }

        // No new card is shown until SavePng has written the current one.
        if (!_savedInThisFrame)
            return;

        if (_CardIds.Count > 0)
        {
            // Takes IDs in queue order; once the queue is empty, later SavePng runs find no new ID
            // and do nothing.
            _currentCardId = _CardIds[0];
            _CardIds.RemoveAt(0);

            // The card is built from the ID, the value 1 and the chosen advance level, then shown
            // in big display mode.
            Card _card = new Card(_currentCardId, 1, (int)CardAdvancedLevel);
            _remoteCard.SetReomoteCard(_card, null, null, EBigCardDisplayType.DT_Big);
            _updatedInThisFrame = true;
            _savedInThisFrame = false;
        }
    }

    void LateUpdate()
    {

    }

    IEnumerator SavePng()
    {
        // 为了保证模型加载完全再截屏
        yield return new WaitForSeconds(2);

        // Skips cards already saved, so overlapping runs never write the same card twice, and
        // nothing is written before the next card appears.
        if (_lastCardId != _currentCardId)
        {
            _lastCardId = _currentCardId;

            // The camera renders into an off-screen texture with a 24-bit depth buffer; ReadPixels
            // copies from RenderTexture.active, so rt is made active after Render and before the
            // read.
            RenderTexture rt = new RenderTexture(CaptureWidth, CaptureHeight, 24);
            m_kCamera.targetTexture = rt;
            Texture2D screenShot = new Texture2D(CaptureWidth, CaptureHeight, TextureFormat.RGB24, false);
            m_kCamera.Render();
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, CaptureWidth, CaptureHeight), 0, 0);
            // The camera target and the active texture are cleared before rt is destroyed.
            m_kCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);

            byte[] bytes = screenShot.EncodeToPNG();
            Destroy(screenShot);
            var cardName = string.Empty;
            // The file is named after the card's CSV name; with no CSV row, cardName keeps its
            // initial value.
            var cardCsv = CSVCard.Instance().GetItem(_currentCardId);
            if (cardCsv != null)
            {
                cardName = cardCsv.strName;
            }
            string filename = string.Format("{0}{1}.png", _cardImagesPath, cardName);
            System.IO.File.WriteAllBytes(filename, bytes);

            // Lets Update show the next queued card on its following frame.
            _savedInThisFrame = true;
        }
    }
}
