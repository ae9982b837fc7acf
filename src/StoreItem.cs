/// <summary>
/// The store's product ids, as the billing service knows them.
/// </summary>
public enum StoreItem
{
    com_taxitaxi_cashtruck,
    com_taxitaxi_treasurebox,
    com_taxitaxi_piggybank,
    com_taxitaxi_creditcard,
    com_taxitaxi_onedayunlimitedwallet,
    com_taxitaxi_insurance,
    com_taxitaxi_upgradelimit
}
