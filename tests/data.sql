-- Rows for the service tests; ./run.sh test loads them into DBmag before the tests run.
DELETE FROM subscription;
DELETE FROM title;
DELETE FROM customer;
INSERT INTO customer VALUES (1, '山田書店'), (2, 'Sato Books'), (3, 'No Titles');
INSERT INTO title VALUES (10, '月刊エンジン'), (11, NULL), (12, 'Weekly Garden');
INSERT INTO subscription VALUES (1, 10, 2), (1, 11, 1), (2, 12, 5);
