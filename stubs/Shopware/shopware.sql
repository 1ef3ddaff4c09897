-- Stand-in for the database of the Shopware web shop (outside code: the shop's own MySQL database, which
-- the web shop export of 038_Webshop writes through Webshop.Shopware.SqlGenerator). Only the tables and
-- columns the export classes (038_Webshop/src/Shopware/Extra4.cs, lib/Webshop/Shopware) read and write,
-- in their plainest form; the tests make a shop database from it.

CREATE TABLE IF NOT EXISTS s_articles (
	id INT NOT NULL AUTO_INCREMENT,
	name VARCHAR(255) DEFAULT '',
	datum DATE,
	description_long TEXT,
	main_detail_id INT,
	supplierID INT,
	active TINYINT(1) DEFAULT 0,
	taxID INT,
	metaTitle VARCHAR(255),
	description TEXT,
	keywords VARCHAR(255),
	pricegroupActive INT DEFAULT 0,
	crossbundlelook INT DEFAULT 0,
	notification INT DEFAULT 0,
	laststock INT DEFAULT 0,
	mode INT DEFAULT 0,
	template VARCHAR(255) DEFAULT '',
	changetime DATETIME,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_attributes (
	id INT NOT NULL AUTO_INCREMENT,
	articleID INT,
	articledetailsID INT,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_categories (
	id INT NOT NULL AUTO_INCREMENT,
	articleID INT,
	categoryID INT,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_categories_ro (
	id INT NOT NULL AUTO_INCREMENT,
	articleID INT,
	categoryID INT,
	parentCategoryID INT,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_details (
	id INT NOT NULL AUTO_INCREMENT,
	articleID INT DEFAULT 0,
	ordernumber VARCHAR(255) DEFAULT '',
	suppliernumber VARCHAR(255),
	ean VARCHAR(255),
	active TINYINT(1) DEFAULT 0,
	position INT DEFAULT 0,
	instock DECIMAL(18,4),
	stockmin DECIMAL(18,4),
	weight DECIMAL(18,4),
	width DECIMAL(18,4),
	height DECIMAL(18,4),
	length DECIMAL(18,4),
	unitID INT,
	kind INT DEFAULT 1,
	purchaseunit DECIMAL(18,4),
	referenceunit DECIMAL(18,4),
	packunit VARCHAR(255),
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_downloads (
	id INT NOT NULL AUTO_INCREMENT,
	articleID INT DEFAULT 0,
	description VARCHAR(255) DEFAULT '',
	filename VARCHAR(255) DEFAULT '',
	size INT DEFAULT 0,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_img (
	id INT NOT NULL AUTO_INCREMENT,
	articleID INT DEFAULT 0,
	img VARCHAR(255) DEFAULT '',
	main INT DEFAULT 0,
	description VARCHAR(255) DEFAULT '',
	position INT DEFAULT 0,
	width INT DEFAULT 0,
	height INT DEFAULT 0,
	relations TEXT,
	extension VARCHAR(255) DEFAULT '',
	parent_id INT,
	article_detail_id INT,
	media_id INT,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_img_attributes (
	id INT NOT NULL AUTO_INCREMENT,
	imageID INT,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_prices (
	id INT NOT NULL AUTO_INCREMENT,
	pricegroup VARCHAR(30) DEFAULT '',
	`from` INT DEFAULT 0,
	`to` VARCHAR(30) DEFAULT '',
	articleID INT DEFAULT 0,
	articledetailsID INT DEFAULT 0,
	price DOUBLE DEFAULT 0,
	pseudoprice DOUBLE,
	baseprice DOUBLE,
	percent DECIMAL(10,2) DEFAULT 0,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_articles_supplier (
	id INT NOT NULL AUTO_INCREMENT,
	name VARCHAR(255) DEFAULT '',
	img VARCHAR(255) DEFAULT '',
	link VARCHAR(255) DEFAULT '',
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_media (
	id INT NOT NULL AUTO_INCREMENT,
	albumID INT DEFAULT 0,
	name VARCHAR(255) DEFAULT '',
	description TEXT,
	path VARCHAR(255) DEFAULT '',
	type VARCHAR(50) DEFAULT '',
	extension VARCHAR(20) DEFAULT '',
	file_size INT DEFAULT 0,
	userID INT DEFAULT 0,
	PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS s_media_album (
	id INT NOT NULL AUTO_INCREMENT,
	name VARCHAR(255) DEFAULT '',
	PRIMARY KEY (id)
);
