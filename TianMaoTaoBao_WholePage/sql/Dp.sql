-- Dp.sqlite (dp.sqlite for LiaoTianFu): the shops, their login cookie, whether they are
-- authorised (code 1) and whether they have unread messages (msg_state 1).
CREATE TABLE IF NOT EXISTS Dp_Info (
  id INTEGER PRIMARY KEY,
  Dp_no TEXT,
  ShopName TEXT,
  Cookie TEXT,
  code TEXT,
  msg_state TEXT
);
