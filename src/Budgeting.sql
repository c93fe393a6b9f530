-- The Budgeting module's tables: one per component, named as its class, one column per property;
-- a reference holds the referenced key. Key 1 of each table is its "none" row. Dates are text
-- 'yyyy-MM-dd HH:mm:ss'. A few rows to try the program with follow each table.
CREATE TABLE Budget (BudgetDefinitionKey INTEGER PRIMARY KEY, BudgetID TEXT, Description TEXT,
    StartDate TEXT, EndingDate TEXT, Comments TEXT);
INSERT INTO Budget VALUES (1, '', '', NULL, NULL, '');
INSERT INTO Budget VALUES (2, 'FY2026', 'Operating budget 2026', '2026-01-01 00:00:00', '2026-12-31 00:00:00', 'Approved in January.');
INSERT INTO Budget VALUES (3, 'FY2025', 'Operating budget 2025', '2025-01-01 00:00:00', '2025-12-31 00:00:00', '');

CREATE TABLE BudgetOrganization (OrganizationHeirarchyKey INTEGER PRIMARY KEY, OrganizationID TEXT,
    Description TEXT, ParentOrganization INTEGER, BudgetDefinition INTEGER);
INSERT INTO BudgetOrganization VALUES (1, '', '', 1, 1);
INSERT INTO BudgetOrganization VALUES (2, 'Company', 'Whole company', 1, 2);
INSERT INTO BudgetOrganization VALUES (3, 'Sales', 'Sales department', 2, 2);
INSERT INTO BudgetOrganization VALUES (4, 'Support', 'Customer support', 2, 2);
INSERT INTO BudgetOrganization VALUES (5, 'Field Sales', 'Sales on the road', 3, 2);
INSERT INTO BudgetOrganization VALUES (6, 'Company', 'Whole company', 1, 3);

CREATE TABLE Category (CategoryKey INTEGER PRIMARY KEY, CategoryID TEXT, Description TEXT,
    BudgetDefinition INTEGER, OwningCategory INTEGER);
INSERT INTO Category VALUES (1, '', '', 1, 1);
INSERT INTO Category VALUES (2, 'Operations', 'Running costs', 2, 1);
INSERT INTO Category VALUES (3, 'Supplies', 'Office supplies', 2, 2);
INSERT INTO Category VALUES (4, 'Travel', 'Travel costs', 2, 2);
INSERT INTO Category VALUES (5, 'Training', 'Courses', 2, 1);
INSERT INTO Category VALUES (6, 'Operations', 'Running costs', 3, 1);

CREATE TABLE Allocation (AllocationKey INTEGER PRIMARY KEY, BudgetDefinition INTEGER, BudgetCategory INTEGER,
    OrganizationHeirarchy INTEGER, AllocationAmount NUMERIC, ChangedDateTime TEXT, Employee INTEGER, ReasonForChange TEXT);
INSERT INTO Allocation VALUES (1, 1, 1, 1, 0, NULL, 1, '');
INSERT INTO Allocation VALUES (2, 2, 3, 2, 5000, '2026-01-05 00:00:00', 2, 'Initial budget');
INSERT INTO Allocation VALUES (3, 2, 3, 3, 1500, '2026-01-05 00:00:00', 2, 'Initial budget');
INSERT INTO Allocation VALUES (4, 2, 3, 5, 500, '2026-01-05 00:00:00', 2, 'Initial budget');
INSERT INTO Allocation VALUES (5, 2, 4, 2, 3000, '2026-01-05 00:00:00', 2, 'Initial budget');

CREATE TABLE AllocationHistory (AllocationHistoryKey INTEGER PRIMARY KEY, Allocation INTEGER,
    AllocationAmount NUMERIC, ChangedDateTime TEXT, Employee INTEGER, ReasonForChange TEXT);
INSERT INTO AllocationHistory VALUES (1, 1, 0, NULL, 1, '');
INSERT INTO AllocationHistory VALUES (2, 2, 5000, '2026-01-05 00:00:00', 2, 'Initial budget');
INSERT INTO AllocationHistory VALUES (3, 3, 1500, '2026-01-05 00:00:00', 2, 'Initial budget');
INSERT INTO AllocationHistory VALUES (4, 4, 500, '2026-01-05 00:00:00', 2, 'Initial budget');
INSERT INTO AllocationHistory VALUES (5, 5, 3000, '2026-01-05 00:00:00', 2, 'Initial budget');

-- A budget number (stubs/Resources/Resources.sql) linked to an allocation.
CREATE TABLE CategoryBudgetLink (ExpenditureNumberKey INTEGER PRIMARY KEY, Allocation INTEGER,
    SourceAllocation INTEGER, BudgetDefinition INTEGER, BudgetNumber INTEGER);
INSERT INTO CategoryBudgetLink VALUES (1, 1, 1, 1, 1);
INSERT INTO CategoryBudgetLink VALUES (2, 2, 2, 2, 2);
INSERT INTO CategoryBudgetLink VALUES (3, 5, 5, 2, 3);

-- Employee is the EmployeeID; Access is 'V' (view) or 'C' (change).
CREATE TABLE OrganizationAuthorization (OrganizationAuthorizationKey INTEGER PRIMARY KEY, Employee TEXT,
    OrganizationHeirarchy INTEGER, BudgetDefinition INTEGER, Access TEXT);
INSERT INTO OrganizationAuthorization VALUES (1, '', 1, 1, '');
INSERT INTO OrganizationAuthorization VALUES (2, 'E200', 3, 2, 'V');
