/*
 * Sells coin packs through Google Play billing. InitStore starts billing and queries the SKUs in
 * m_packs. On Start, the screen builds one button per entry of the static InventarioTienda list as
 * it stands then, and each button starts that product's purchase. A success adds the pack's coins
 * through Court, sends an analytics event, consumes the product so it can be bought again and
 * refreshes the coin label; a failure shows a popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuCompraMonedas : BaseScreen
{
	// Paquetes de monedas de la tienda: SKU de Google Play y monedas que da
	private static readonly Dictionary<string, int> m_packs = new Dictionary<string, int>()
	{
		{ "coins_10", 10 },
		{ "coins_50", 50 },
		{ "coins_150", 150 }
	};

	public static List<GoogleSkuInfo> InventarioTienda = new List<GoogleSkuInfo>();

	private GUIText m_coinsText;

	public static void InitStore()
	{
		GoogleIAB.init(string.Empty);
		GoogleIAB.queryInventory(new List<string>(m_packs.Keys).ToArray());
	}

	private void Start()
	{
		m_backButtonScreen = "MenuMostrarJugadoresNew";

		// Added here and removed in OnDestroy. The events are static, so without the removal they
		// would keep calling this screen after it is gone.
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;

		//BG
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, -10f));
		addText("Title", LocalizationManager.GetTextById(160), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true);

		addElement("Coins", "UI/Textures/Varios/fdoMonederoBtn", new Vector3(0.83f, 0.92f, -9f));
		m_coinsText = addText("CoinsText", Court.GetPlayerCoins().ToString(), new Rect(0.927f, 0.933f, 0.52f, 0.0447f), TextAlignment.Right, true, Blackboard.colorPinkPrineren, TextElement.FontSize.Big).GetComponent<GUIText>();

		addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f, 0.92f, 0f)).AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
			RootControl.changeScreen("MenuMostrarJugadoresNew");
		};

		float y = 0.66f;
		foreach (GoogleSkuInfo sku in InventarioTienda)
		{
			// Copied to a per-iteration local so each button's delegate buys its own SKU.
			string productId = sku.productId;
			GameObject element = addElement("Pack_" + productId, "UI/Textures/Botones/BtnX", new Vector3(0.5f, y, -8f));
			element.AddComponent<ButtonControl>().OnEvent = delegate (object _param) {
				GoogleIAB.purchaseProduct(productId);
			};
			addText("TextPack", sku.title + "  " + sku.price, new Rect(0, 0.12f, 0.6f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Medium, element.transform);
			y -= 0.16f;
		}
	}

	private void OnDestroy()
	{
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
	}

	private void PurchaseSucceeded(GooglePurchase purchase)
	{
		int coins;
		// An unknown product id adds no coins and is not consumed, yet the label is still
		// refreshed.
		if (m_packs.TryGetValue(purchase.productId, out coins))
		{
			Court.AddPlayerCoins(coins);
			AnalyticServicesManager.Instance.BusinessEvent("BoughtCoins", "Prineren Coins", coins);
			GoogleIAB.consumeProduct(purchase.productId);
		}
		m_coinsText.text = Court.GetPlayerCoins().ToString();
	}

	private void PurchaseFailed(string error, int response)
	{
		ShowPopUp(error, "Error");
	}
}
