/*
 * Holds schema names as static strings. The "Item" value matches the schema tag that
 * GDEItemData.SaveToDict writes.
 */
namespace GameDataEditor
{
    public class GDESchemaKeys {

        /// <summary>
        /// All members are static, so no instance is needed to read them.
        /// </summary>
        public GDESchemaKeys() {}
        
        public static string Item = "Item";
        public static string Inventory = "Inventory";
        public static string InventoryList = "InventoryList";
        public static string CosmeticHead = "CosmeticHead";
        public static string CosmeticFace = "CosmeticFace";
        public static string CosmeticHeadInventory = "CosmeticHeadInventory";
        public static string CosmeticBodyInventory = "CosmeticBodyInventory";
        public static string CosmeticFaceInventory = "CosmeticFaceInventory";
        public static string CosmeticBody = "CosmeticBody";
    }
}
