-- The catalog database that QBTools reads and writes (created by setup.sh).
-- Each catalog is also a table of its own, named by its catalog_name in qb_buddy_catalog, with the
-- columns id (BIGINT), description ("itemId ... color size") and price (FLOAT), e.g.
--   CREATE TABLE spring (id BIGINT PRIMARY KEY, description VARCHAR(255) NOT NULL, price FLOAT NOT NULL);
--   INSERT INTO qb_buddy_catalog (catalog_name) VALUES ('spring');

CREATE TABLE IF NOT EXISTS qb_buddy_catalog (
    catalog_id INT AUTO_INCREMENT PRIMARY KEY,
    catalog_name VARCHAR(64) NOT NULL
);

CREATE TABLE IF NOT EXISTS qb_buddy_product (
    qb_buddy_key BIGINT UNSIGNED PRIMARY KEY,
    company_name VARCHAR(255) NOT NULL DEFAULT '',
    address1 VARCHAR(255) NOT NULL DEFAULT '',
    address2 VARCHAR(255) NOT NULL DEFAULT '',
    email VARCHAR(255) NOT NULL DEFAULT '',
    country VARCHAR(255) NOT NULL DEFAULT ''
);
