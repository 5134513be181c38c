/*
 * Fills one store entry from a Unity IAP Product: the chip count text, localized price, ISO
 * currency code and image. It also wires the buy button to report the product id.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class UIStorePageItem : MonoBehaviour
{
    [SerializeField]
    private Text m_ChipsValueText;

    [SerializeField]
    private Text m_ChipsMoneyText;

    [SerializeField]
    private Text m_CurrencyCodeText;

    [SerializeField]
    private Image m_ChipsShowImage;

    [SerializeField]
    private Button m_BuyButton;
    
    public void BindProduceInfo(string chiptNum, Product inproduct, Action<string> _onBuyClick, Sprite spr)
    {
        m_ChipsValueText.text = chiptNum;
        m_ChipsMoneyText.text = inproduct.metadata.localizedPrice.ToString();
        m_CurrencyCodeText.text = inproduct.metadata.isoCurrencyCode;
        m_ChipsShowImage.sprite = spr;

        // The callback fires only when it is non-null and the product id is non-empty; it receives
        // the store product id, not the chip count string.
        m_BuyButton.onClick.AddListener(() => {
            if(_onBuyClick != null)
            {
                if (!string.IsNullOrEmpty(inproduct.definition.id))
                {
                    _onBuyClick(inproduct.definition.id);
                }
            }
        });
    }
}
