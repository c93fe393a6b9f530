-- Stand-in for the outside module Welririx.Resources: its tables and a few rows to try the
-- program with. Key 1 of each table is its "none" row.
CREATE TABLE BudgetNumber (BudgetNumberKey INTEGER PRIMARY KEY, Code TEXT, Description TEXT);
INSERT INTO BudgetNumber VALUES (1, '', '');
INSERT INTO BudgetNumber VALUES (2, '100-200', 'Office supplies');
INSERT INTO BudgetNumber VALUES (3, '100-300', 'Travel');
INSERT INTO BudgetNumber VALUES (4, '100-400', 'Training');

CREATE TABLE Employee (EmployeeKey INTEGER PRIMARY KEY, EmployeeID TEXT, Name TEXT);
INSERT INTO Employee VALUES (1, '', '');
INSERT INTO Employee VALUES (2, 'E100', 'Pat Budget');
INSERT INTO Employee VALUES (3, 'E200', 'Lee Viewer');

-- Expenditures charged to a budget number.
CREATE TABLE Expenditure (ExpenditureKey INTEGER PRIMARY KEY, BudgetNumber INTEGER, TransactionNumber TEXT,
    Description TEXT, Amount NUMERIC, ExpenditureDate TEXT);
INSERT INTO Expenditure VALUES (1, 1, '', '', 0, NULL);
INSERT INTO Expenditure VALUES (2, 2, 'T-1001', 'Paper', 120.50, '2026-02-03 00:00:00');
INSERT INTO Expenditure VALUES (3, 2, 'T-1002', 'Toner', 80, '2026-03-10 00:00:00');
INSERT INTO Expenditure VALUES (4, 3, 'T-1003', 'Flight', 450, '2026-04-21 00:00:00');
