// Stand-in for the Unibill store library (not rebuilt): a product of the catalogue, with the members the
// game's store parser reads, and the catalogue reader.
// Catalogue file (unibillInventory.json, see Unibiller.InventoryPath), plain JSON:
//   { "products": [
//       { "id": "com.example.coinpack.1", "name": "125 coins", "price": "0.99", "currency": "USD", "consumable": true },
//       { "id": "com.example.coindoubler", "name": "Coin doubler", "price": "2.99", "currency": "USD", "consumable": false }
//   ] }
// id is required; price is a decimal written as a string or a number with a '.' separator (default 0);
// currency is the ISO symbol (default "USD"); consumable defaults to false (a non-consumable counts at
// most once); "available": false hides a product from purchase (AvailableToPurchase, default true);
// name is only shown in the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class PurchasableItem
{
    internal readonly string name;
    internal readonly bool consumable;

    internal PurchasableItem(string id, string name, decimal price, string currency, bool consumable, bool available)
    {
        Id = id;
        this.name = name;
        priceInLocalCurrency = price;
        isoCurrencySymbol = currency;
        this.consumable = consumable;
        AvailableToPurchase = available;
    }

    public string Id { get; private set; }

    public bool AvailableToPurchase { get; private set; }

    public string isoCurrencySymbol { get; private set; }

    public decimal priceInLocalCurrency { get; private set; }

    public override string ToString() { return Id + " (" + name + ", " + isoCurrencySymbol + " " + priceInLocalCurrency + ")"; }

    internal static PurchasableItem[] ReadCatalogue(string json)
    {
        var items = new List<PurchasableItem>();
        using (JsonDocument document = JsonDocument.Parse(json))
        {
            foreach (JsonElement product in document.RootElement.GetProperty("products").EnumerateArray())
            {
                string id = product.GetProperty("id").GetString();
                if (string.IsNullOrEmpty(id)) throw new FormatException("a product has no id");
                items.Add(new PurchasableItem(
                    id,
                    Text(product, "name", id),
                    Price(product),
                    Text(product, "currency", "USD"),
                    Flag(product, "consumable", false),
                    Flag(product, "available", true)));
            }
        }
        return items.ToArray();
    }

    static string Text(JsonElement product, string key, string fallback)
    {
        JsonElement value;
        return product.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : fallback;
    }

    static bool Flag(JsonElement product, string key, bool fallback)
    {
        JsonElement value;
        if (!product.TryGetProperty(key, out value)) return fallback;
        return value.GetBoolean();
    }

    static decimal Price(JsonElement product)
    {
        JsonElement value;
        if (!product.TryGetProperty("price", out value)) return 0m;
        if (value.ValueKind == JsonValueKind.Number) return value.GetDecimal();
        return decimal.Parse(value.GetString(), NumberStyles.Number, CultureInfo.InvariantCulture);
    }
}
