-- Order.sqlite: the orders that CaiGou buys from the suppliers.
CREATE TABLE IF NOT EXISTS Order_Info (
  OrderNo TEXT,
  ShopName TEXT,
  Thumb_url TEXT,
  Spec1 TEXT,
  Number TEXT,
  Price TEXT,
  ReceiverPeople TEXT,
  ReceiverPhone TEXT,
  ReceiverAddress TEXT,
  PddRemake TEXT,
  BuyOrderNo TEXT,
  PurchasingPrice TEXT,
  PurchasingAccount TEXT,
  PurchasingTime TEXT
);
