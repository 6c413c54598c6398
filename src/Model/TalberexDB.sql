-- Schema of the dashboard's database (PostgreSQL). Plain unquoted names, folded to lower case.
-- Balances (tblM_User_Balance) and passwords (tblM_Admin) hold the stored form of Talberex.Sec.Secure.

CREATE TABLE tblM_Admin_Role (RoleID SERIAL PRIMARY KEY, Role TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Admin (AdminID TEXT PRIMARY KEY, Name TEXT, Phone TEXT, Password TEXT, RoleID INT, isActive INT, isBanned INT, BannedBy TEXT, DateBanned TIMESTAMP, DateCreated TIMESTAMP);
CREATE TABLE tblH_Dashboard_Admin_Activity_Log (ID TEXT PRIMARY KEY, AdminID TEXT, Activity TEXT, DateCreated TIMESTAMP);
CREATE TABLE tblM_Country (CountryID SERIAL PRIMARY KEY, CountryName TEXT, isActive INT);
CREATE TABLE tblM_Bank (BankID SERIAL PRIMARY KEY, Code TEXT, Name TEXT, CountryID INT, isRealtime INT, isActive INT, DateCreated TIMESTAMP);
CREATE TABLE tblM_Payment_Type (PaymentTypeID TEXT PRIMARY KEY, Type TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Payment_Provider (PaymentProviderID TEXT PRIMARY KEY, Provider TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Transaction_Type (ID TEXT PRIMARY KEY, Type TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_User_KYC_Option (KYCID SERIAL PRIMARY KEY, Value TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Promo_Product_Type (ID TEXT PRIMARY KEY, Name TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Product (ProductID TEXT PRIMARY KEY, Product TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Product_Transfer_Category (ID TEXT PRIMARY KEY, Category TEXT, isActive INT, DateCreated TIMESTAMP);
CREATE TABLE tblM_User_Balance_Limit (ID SERIAL PRIMARY KEY, Type TEXT, MaxBalance DOUBLE PRECISION, MaxTransaction DOUBLE PRECISION, MaxTransactionInTotal DOUBLE PRECISION, isActive INT, DateCreated TIMESTAMP);
CREATE TABLE tblM_Product_Electricity (ElectricityID TEXT PRIMARY KEY, Name TEXT, Description TEXT, Message TEXT, AdminFee DOUBLE PRECISION, DateCreated TIMESTAMP);
CREATE TABLE tblM_Product_Pulsa (PulsaID TEXT PRIMARY KEY, Name TEXT, Description TEXT, Message TEXT, AdminFee DOUBLE PRECISION, DateCreated TIMESTAMP);
CREATE TABLE tblM_Product_Water (WaterID TEXT PRIMARY KEY, Name TEXT, Description TEXT, Message TEXT, AdminFee DOUBLE PRECISION, DateCreated TIMESTAMP);
CREATE TABLE tblM_User (UserID TEXT PRIMARY KEY, Name TEXT, Phone TEXT, DeviceToken TEXT, isActive INT, isVerified INT, isBanned INT, DateJoin TIMESTAMP, DateActivated TIMESTAMP);
CREATE TABLE tblM_User_Balance (UserID TEXT PRIMARY KEY, Balance TEXT, BalanceHold TEXT);
CREATE TABLE tblH_User_Balance (ID TEXT PRIMARY KEY, UserID TEXT, TransactionID TEXT, Type TEXT, Amount DOUBLE PRECISION, AdminFee DOUBLE PRECISION, UniqCode INT, Balance DOUBLE PRECISION, BalanceHold DOUBLE PRECISION, BalancePrevious DOUBLE PRECISION, CreatedDate TIMESTAMP);
CREATE TABLE tblM_User_KYC (ID TEXT PRIMARY KEY, UserID TEXT, isApproved INT, isRejected INT, ApprovedBy TEXT, DateApproved TIMESTAMP, RejectedBy TEXT, DateRejected TIMESTAMP, RejectReason TEXT, DateCreated TIMESTAMP);
CREATE TABLE tblM_User_Bank (UserBankID TEXT PRIMARY KEY, UserID TEXT, BankID INT, AccountNumber TEXT, AccountName TEXT, isApproved INT, isRejected INT, ApprovedBy TEXT, ApprovedDate TIMESTAMP, RejectedBy TEXT, DateRejected TIMESTAMP, RejectReason TEXT);
CREATE TABLE tblT_Information (ID TEXT PRIMARY KEY, Title TEXT, Message TEXT, isActive INT, DateCreated TIMESTAMP);
CREATE TABLE tblT_Information_Flag (ID TEXT PRIMARY KEY, InformationID TEXT, UserID TEXT, isShown INT, isRead INT, DateCreated TIMESTAMP);
CREATE TABLE tblT_Promo_Product (ID TEXT PRIMARY KEY, Header TEXT, ButtonActionText TEXT, BannerURL TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblT_Promo_Banner (ID TEXT PRIMARY KEY, Header TEXT, ButtonActionText TEXT, BannerURL TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblT_Transaction (TransactionID TEXT PRIMARY KEY, UserID TEXT, ProductID TEXT, Amount DOUBLE PRECISION, AdminFee DOUBLE PRECISION, UniqCode INT, Total DOUBLE PRECISION, Status TEXT, StatusMessage TEXT, isActive INT, DateCreated TIMESTAMP);
CREATE TABLE tblT_Transaction_Topup (TopupID TEXT PRIMARY KEY, TransactionID TEXT, UserID TEXT, PaymentType TEXT, AccountHolder TEXT, Amount DOUBLE PRECISION, TotalDestination DOUBLE PRECISION, isPaid INT, Reference TEXT, Param1 TEXT, Status TEXT, StatusMessage TEXT);
CREATE TABLE tblT_Transaction_Transfer (TransferID TEXT PRIMARY KEY, TransactionID TEXT, UserID TEXT, BankID INT, AccountNumber TEXT, Amount DOUBLE PRECISION, Status TEXT, StatusMessage TEXT, DateModified TIMESTAMP);
CREATE TABLE tblT_Transaction_Withdraw (WithdrawID TEXT PRIMARY KEY, TransactionID TEXT, UserID TEXT, Amount DOUBLE PRECISION, Status TEXT, StatusMessage TEXT);
CREATE TABLE tblT_Transaction_Electricity (ElectricityTransactionID TEXT PRIMARY KEY, TransactionID TEXT, UserID TEXT, ElectricityID TEXT, Price DOUBLE PRECISION, Status TEXT);
CREATE TABLE tblM_Crypto_Exchange (CryptoExchangeID TEXT PRIMARY KEY, Name TEXT, isActive INT, DateCreated TIMESTAMP);
CREATE TABLE tblM_Crypto_Exchange_Rate (ID TEXT PRIMARY KEY, CryptoExchangeID TEXT, Rate DOUBLE PRECISION, isActive INT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblM_Crypto_Exchange_Fee (ID TEXT PRIMARY KEY, CryptoExchangeID TEXT, Fee DOUBLE PRECISION, isActive INT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblH_Crypto_Exchange_Rate_Update (ID SERIAL PRIMARY KEY, CryptoExchangeRateID TEXT, PayloadBefore TEXT, PayloadAfter TEXT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblH_Crypto_Exchange_Fee_Update (ID SERIAL PRIMARY KEY, CryptoExchangeFeeID TEXT, PayloadBefore TEXT, PayloadAfter TEXT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblM_Gold_Exchange_Price (ID TEXT PRIMARY KEY, SellPrice DOUBLE PRECISION, isActive INT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblH_Gold_Exchange_Price_Update (ID SERIAL PRIMARY KEY, GoldExchangePriceID TEXT, PayloadBefore TEXT, PayloadAfter TEXT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblM_Remittance (RemittanceID TEXT PRIMARY KEY, Name TEXT, isActive INT, DateCreated TIMESTAMP);
CREATE TABLE tblM_Remittance_Agent (AgentID TEXT PRIMARY KEY, CountryID TEXT, Name TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Remittance_Company (CompanyID TEXT PRIMARY KEY, CountryID TEXT, Name TEXT, isAvailable INT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Remittance_Company_Branch (BranchID TEXT PRIMARY KEY, CompanyID TEXT, Name TEXT, isActive INT, DateCreated TIMESTAMP, DateDeleted TIMESTAMP, DeletedBy TEXT);
CREATE TABLE tblM_Remittance_Fee (RateFeeID TEXT PRIMARY KEY, RemittanceID TEXT, Fee DOUBLE PRECISION, isActive INT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblH_Remittance_AdminFee_Update (ID SERIAL PRIMARY KEY, AdminFeeID TEXT, PayloadBefore TEXT, PayloadAfter TEXT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblM_Payment_Method (PaymentMethodID TEXT PRIMARY KEY, PaymentTypeID TEXT, PaymentProviderID TEXT, isActive INT);
CREATE TABLE tblT_Transaction_Water (WaterTransactionID TEXT PRIMARY KEY, TransactionID TEXT, UserID TEXT, WaterID TEXT, Price DOUBLE PRECISION, Status TEXT);
CREATE TABLE tblM_Remittance_Rate (RateID TEXT PRIMARY KEY, RemittanceID TEXT, Rate DOUBLE PRECISION, isActive INT, DateUpdated TIMESTAMP, UpdatedBy TEXT);
CREATE TABLE tblH_Remittance_Rate_Update (ID SERIAL PRIMARY KEY, RateID TEXT, PayloadBefore TEXT, PayloadAfter TEXT, DateUpdated TIMESTAMP, UpdatedBy TEXT);

CREATE VIEW vw_Admin AS SELECT a.AdminID, a.Name, a.Phone, a.RoleID, r.Role, a.isActive, a.isBanned, a.BannedBy, a.DateBanned, a.DateCreated
  FROM tblM_Admin a LEFT JOIN tblM_Admin_Role r ON r.RoleID = a.RoleID;
CREATE VIEW vw_Bank AS SELECT b.BankID, b.Code, b.Name, b.CountryID, c.CountryName, b.isRealtime, b.isActive, b.DateCreated
  FROM tblM_Bank b LEFT JOIN tblM_Country c ON c.CountryID = b.CountryID;
CREATE VIEW vw_Payment_Method AS SELECT m.PaymentMethodID, m.PaymentTypeID, t.Type, m.PaymentProviderID, p.Provider, m.isActive
  FROM tblM_Payment_Method m LEFT JOIN tblM_Payment_Type t ON t.PaymentTypeID = m.PaymentTypeID LEFT JOIN tblM_Payment_Provider p ON p.PaymentProviderID = m.PaymentProviderID;
CREATE VIEW vw_User AS SELECT UserID, Name, Phone, isActive, isVerified, isBanned, DateJoin, DateActivated FROM tblM_User;
CREATE VIEW vw_User_KYC AS SELECT k.ID, k.UserID, u.Name, k.isApproved, k.isRejected, k.DateCreated AS DateRegistered, k.DateApproved AS DateActivated, k.DateRejected, k.RejectReason
  FROM tblM_User_KYC k LEFT JOIN tblM_User u ON u.UserID = k.UserID;
CREATE VIEW vw_User_Bank AS SELECT ub.UserBankID, ub.UserID, b.Name AS BankName, ub.AccountNumber, ub.AccountName, ub.isApproved, ub.isRejected, ub.RejectReason
  FROM tblM_User_Bank ub LEFT JOIN tblM_Bank b ON b.BankID = ub.BankID;
CREATE VIEW vw_Promo_Product AS SELECT ID, Header, ButtonActionText, BannerURL, isActive, DateCreated FROM tblT_Promo_Product;
CREATE VIEW vw_Promo_Banner AS SELECT ID, Header, ButtonActionText, BannerURL, isActive, DateCreated FROM tblT_Promo_Banner;
CREATE VIEW vw_Product_Electricity AS SELECT ElectricityID, Name, Description, Message, AdminFee, DateCreated FROM tblM_Product_Electricity;
CREATE VIEW vw_Product_Pulsa AS SELECT PulsaID, Name, Description, Message, AdminFee, DateCreated FROM tblM_Product_Pulsa;
CREATE VIEW vw_Product_Water AS SELECT WaterID, Name, Description, Message, AdminFee, DateCreated FROM tblM_Product_Water;
CREATE VIEW vw_Transaction AS SELECT t.TransactionID, t.UserID, t.ProductID, p.Product, t.Amount, t.AdminFee, t.UniqCode, t.Total, t.Status, t.StatusMessage, t.isActive, t.DateCreated
  FROM tblT_Transaction t LEFT JOIN tblM_Product p ON p.ProductID = t.ProductID;
CREATE VIEW vw_Transaction_Topup AS SELECT tp.TopupID, tp.TransactionID, tp.UserID, tp.PaymentType, tp.AccountHolder, tp.Amount, tp.TotalDestination, tp.isPaid, tp.Reference, tp.Status, tp.StatusMessage, t.isActive, t.DateCreated
  FROM tblT_Transaction_Topup tp LEFT JOIN tblT_Transaction t ON t.TransactionID = tp.TransactionID;
CREATE VIEW vw_Transaction_Transfer AS SELECT tr.TransferID, tr.TransactionID, tr.UserID, b.Name AS BankName, tr.AccountNumber, tr.Amount, tr.Status, tr.StatusMessage, t.isActive, t.DateCreated
  FROM tblT_Transaction_Transfer tr LEFT JOIN tblT_Transaction t ON t.TransactionID = tr.TransactionID LEFT JOIN tblM_Bank b ON b.BankID = tr.BankID;
CREATE VIEW vw_Transaction_Transfer_Account AS SELECT tr.TransferID, tr.TransactionID, tr.UserID, tr.AccountNumber, tr.Amount, tr.Status, t.DateCreated
  FROM tblT_Transaction_Transfer tr LEFT JOIN tblT_Transaction t ON t.TransactionID = tr.TransactionID;
CREATE VIEW vw_Transaction_Withdraw AS SELECT w.WithdrawID, w.TransactionID, w.UserID, w.Amount, w.Status, t.DateCreated
  FROM tblT_Transaction_Withdraw w LEFT JOIN tblT_Transaction t ON t.TransactionID = w.TransactionID;
CREATE VIEW vw_Transaction_Electricity AS SELECT e.ElectricityTransactionID, e.TransactionID, e.UserID, p.Name, e.Price, e.Status, t.DateCreated
  FROM tblT_Transaction_Electricity e LEFT JOIN tblT_Transaction t ON t.TransactionID = e.TransactionID LEFT JOIN tblM_Product_Electricity p ON p.ElectricityID = e.ElectricityID;
CREATE VIEW vw_Transaction_Water AS SELECT w.WaterTransactionID, w.TransactionID, w.UserID, p.Name, w.Price, w.Status, t.DateCreated
  FROM tblT_Transaction_Water w LEFT JOIN tblT_Transaction t ON t.TransactionID = w.TransactionID LEFT JOIN tblM_Product_Water p ON p.WaterID = w.WaterID;
CREATE VIEW vw_Crypto_Exchange_Rate AS SELECT r.ID, r.CryptoExchangeID, c.Name, r.Rate, r.isActive, r.DateUpdated, r.UpdatedBy
  FROM tblM_Crypto_Exchange_Rate r LEFT JOIN tblM_Crypto_Exchange c ON c.CryptoExchangeID = r.CryptoExchangeID;
CREATE VIEW vw_Crypto_Exchange_Fee AS SELECT f.ID, f.CryptoExchangeID, c.Name, f.Fee, f.isActive, f.DateUpdated, f.UpdatedBy
  FROM tblM_Crypto_Exchange_Fee f LEFT JOIN tblM_Crypto_Exchange c ON c.CryptoExchangeID = f.CryptoExchangeID;
CREATE VIEW vw_Gold_Exchange_Price AS SELECT ID, SellPrice, isActive, DateUpdated, UpdatedBy FROM tblM_Gold_Exchange_Price;
CREATE VIEW vw_Remittance_Rate AS SELECT r.RateID, r.RemittanceID, m.Name, r.Rate, r.isActive, r.DateUpdated, r.UpdatedBy
  FROM tblM_Remittance_Rate r LEFT JOIN tblM_Remittance m ON m.RemittanceID = r.RemittanceID;
CREATE VIEW vw_Remittance_Fee AS SELECT f.RateFeeID, f.RemittanceID, m.Name, f.Fee, f.isActive, f.DateUpdated, f.UpdatedBy
  FROM tblM_Remittance_Fee f LEFT JOIN tblM_Remittance m ON m.RemittanceID = f.RemittanceID;
CREATE VIEW vwh_Crypto_Exchange_Rate_Update AS SELECT h.ID, h.CryptoExchangeRateID, h.PayloadBefore, h.PayloadAfter, h.DateUpdated, h.UpdatedBy, a.Name AS UpdatedByName
  FROM tblH_Crypto_Exchange_Rate_Update h LEFT JOIN tblM_Admin a ON a.AdminID = h.UpdatedBy;
CREATE VIEW vwh_Crypto_Exchange_Fee_Update AS SELECT h.ID, h.CryptoExchangeFeeID, h.PayloadBefore, h.PayloadAfter, h.DateUpdated, h.UpdatedBy, a.Name AS UpdatedByName
  FROM tblH_Crypto_Exchange_Fee_Update h LEFT JOIN tblM_Admin a ON a.AdminID = h.UpdatedBy;
CREATE VIEW vwh_Remittance_Rate_Update AS SELECT h.ID, h.RateID, h.PayloadBefore, h.PayloadAfter, h.DateUpdated, h.UpdatedBy, a.Name AS UpdatedByName
  FROM tblH_Remittance_Rate_Update h LEFT JOIN tblM_Admin a ON a.AdminID = h.UpdatedBy;
CREATE VIEW vwh_Remittance_AdminFee_Update AS SELECT h.ID, h.AdminFeeID, h.PayloadBefore, h.PayloadAfter, h.DateUpdated, h.UpdatedBy, a.Name AS UpdatedByName
  FROM tblH_Remittance_AdminFee_Update h LEFT JOIN tblM_Admin a ON a.AdminID = h.UpdatedBy;
