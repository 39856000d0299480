-- DBmag schema for the businfo web service, in MariaDB's dialect; run in database DBmag.
CREATE TABLE IF NOT EXISTS customer (ID int NOT NULL, Name varchar(100) NOT NULL);
CREATE TABLE IF NOT EXISTS title (ID int PRIMARY KEY, Title varchar(100) NULL);
CREATE TABLE IF NOT EXISTS subscription (CustomerID int, TitleID int, Copies int);

CREATE OR REPLACE PROCEDURE GetTitle(CustomerID int)
  SELECT t.ID, t.Title FROM title t JOIN subscription s ON s.TitleID = t.ID
  WHERE s.CustomerID = CustomerID;

CREATE OR REPLACE PROCEDURE GetDetail(CustomerID int, TitleID int)
  SELECT s.CustomerID, c.Name, s.TitleID, t.Title, s.Copies
  FROM subscription s JOIN customer c ON c.ID = s.CustomerID JOIN title t ON t.ID = s.TitleID
  WHERE s.CustomerID = CustomerID AND s.TitleID = TitleID;
