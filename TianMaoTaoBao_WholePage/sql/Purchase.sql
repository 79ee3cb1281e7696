-- Purchase.sqlite: the purchase accounts; PurchasePlatformType 1 is Pinduoduo.
CREATE TABLE IF NOT EXISTS Purchase_Info (
  PurchaseLoginCode TEXT,
  PddToken TEXT,
  IsDefault TEXT,
  PurchasePlatformType TEXT
);
