/*
 * Maps the dashboard's entity classes onto a PostgreSQL database through EF Core's Npgsql
 * provider. A caller builds the context with a connection string, and OnConfiguring hands that
 * string to the provider the first time the context is used. OnModelCreating then rewrites every
 * mapped table and column name to lower case before any query is translated. Each DbSet property
 * exposes one table or view, and by EF Core convention its property name is the table name before
 * lower-casing, so renaming a DbSet changes the table it reads.
 */
using Microsoft.EntityFrameworkCore;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// The one database of the dashboard (PostgreSQL through Npgsql), one DbSet per table and view
    /// of src/Model/TalberexDB.sql.
    /// </summary>
    public partial class TalberexEntities : DbContext
    {
        /// <summary>
        /// Read only by OnConfiguring; being readonly and set only in the constructor, it stays the
        /// same for the life of the context.
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// The string is not checked here, so any problem with it shows up only when the context is
        /// first used, because that is when OnConfiguring reads it.
        /// </summary>
        public TalberexEntities(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// EF Core calls this when the context is first used, before any query or save runs; within
        /// this class it is the only place the provider and connection are chosen.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Selects PostgreSQL for every set below; connections are opened later, when a query
            // or SaveChanges needs one.
            optionsBuilder.UseNpgsql(connectionString);
        }

        /// <summary>
        /// EF Core runs this while building the model, after it has found the entity types through
        /// the DbSet properties and their attributes, so the names rewritten here are the ones its
        /// conventions produced.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The schema uses plain unquoted names, which PostgreSQL folds to lower case.
            foreach (var e in modelBuilder.Model.GetEntityTypes())
            {
                // Example: the set tblM_User_Balance_Limit maps by convention to table
                // tblM_User_Balance_Limit, and this line renames it to tblm_user_balance_limit,
                // the form PostgreSQL gives an unquoted name. Npgsql quotes the identifiers it
                // sends, so without this step it would ask for the mixed-case name.
                e.SetTableName(e.GetTableName().ToLower());
                // Columns follow the same rule, so the property isActive is read from column
                // isactive. Only mapped properties are visited, so [NotMapped] members such as
                // tblT_Information.SeenCount get no column at all.
                foreach (var p in e.GetProperties()) p.SetColumnName(p.GetColumnName().ToLower());
            }
        }

        /// <summary>
        /// The property name becomes the table name before lower-casing, so this set reads table
        /// tblm_admin_role; adding a set means adding a property here with the table's name in any
        /// letter case.
        /// </summary>
        public virtual DbSet<tblM_Admin_Role> tblM_Admin_Role { get; set; }
        public virtual DbSet<tblM_Admin> tblM_Admin { get; set; }
        public virtual DbSet<tblH_Dashboard_Admin_Activity_Log> tblH_Dashboard_Admin_Activity_Log { get; set; }
        public virtual DbSet<tblM_Country> tblM_Country { get; set; }
        public virtual DbSet<tblM_Bank> tblM_Bank { get; set; }
        public virtual DbSet<tblM_Payment_Type> tblM_Payment_Type { get; set; }
        public virtual DbSet<tblM_Payment_Provider> tblM_Payment_Provider { get; set; }
        public virtual DbSet<tblM_Transaction_Type> tblM_Transaction_Type { get; set; }
        public virtual DbSet<tblM_User_KYC_Option> tblM_User_KYC_Option { get; set; }
        public virtual DbSet<tblM_Promo_Product_Type> tblM_Promo_Product_Type { get; set; }
        public virtual DbSet<tblM_Product> tblM_Product { get; set; }
        public virtual DbSet<tblM_Product_Transfer_Category> tblM_Product_Transfer_Category { get; set; }
        public virtual DbSet<tblM_User_Balance_Limit> tblM_User_Balance_Limit { get; set; }
        public virtual DbSet<tblM_Product_Electricity> tblM_Product_Electricity { get; set; }
        public virtual DbSet<tblM_Product_Pulsa> tblM_Product_Pulsa { get; set; }
        public virtual DbSet<tblM_Product_Water> tblM_Product_Water { get; set; }
        public virtual DbSet<tblM_User> tblM_User { get; set; }
        public virtual DbSet<tblM_User_Balance> tblM_User_Balance { get; set; }
        public virtual DbSet<tblH_User_Balance> tblH_User_Balance { get; set; }
        public virtual DbSet<tblM_User_KYC> tblM_User_KYC { get; set; }
        public virtual DbSet<tblM_User_Bank> tblM_User_Bank { get; set; }
        public virtual DbSet<tblT_Information> tblT_Information { get; set; }
        public virtual DbSet<tblT_Information_Flag> tblT_Information_Flag { get; set; }
        public virtual DbSet<tblT_Promo_Product> tblT_Promo_Product { get; set; }
        public virtual DbSet<tblT_Promo_Banner> tblT_Promo_Banner { get; set; }
        public virtual DbSet<tblT_Transaction> tblT_Transaction { get; set; }
        public virtual DbSet<tblT_Transaction_Topup> tblT_Transaction_Topup { get; set; }
        public virtual DbSet<tblT_Transaction_Transfer> tblT_Transaction_Transfer { get; set; }
        public virtual DbSet<tblT_Transaction_Withdraw> tblT_Transaction_Withdraw { get; set; }
        public virtual DbSet<tblT_Transaction_Electricity> tblT_Transaction_Electricity { get; set; }
        public virtual DbSet<tblM_Crypto_Exchange> tblM_Crypto_Exchange { get; set; }
        public virtual DbSet<tblM_Crypto_Exchange_Rate> tblM_Crypto_Exchange_Rate { get; set; }
        public virtual DbSet<tblM_Crypto_Exchange_Fee> tblM_Crypto_Exchange_Fee { get; set; }
        public virtual DbSet<tblH_Crypto_Exchange_Rate_Update> tblH_Crypto_Exchange_Rate_Update { get; set; }
        public virtual DbSet<tblH_Crypto_Exchange_Fee_Update> tblH_Crypto_Exchange_Fee_Update { get; set; }
        public virtual DbSet<tblM_Gold_Exchange_Price> tblM_Gold_Exchange_Price { get; set; }
        public virtual DbSet<tblH_Gold_Exchange_Price_Update> tblH_Gold_Exchange_Price_Update { get; set; }
        public virtual DbSet<tblM_Remittance> tblM_Remittance { get; set; }
        public virtual DbSet<tblM_Remittance_Agent> tblM_Remittance_Agent { get; set; }
        public virtual DbSet<tblM_Remittance_Company> tblM_Remittance_Company { get; set; }
        public virtual DbSet<tblM_Remittance_Company_Branch> tblM_Remittance_Company_Branch { get; set; }
        public virtual DbSet<tblM_Remittance_Fee> tblM_Remittance_Fee { get; set; }
        public virtual DbSet<tblM_Remittance_Rate> tblM_Remittance_Rate { get; set; }
        public virtual DbSet<tblH_Remittance_Rate_Update> tblH_Remittance_Rate_Update { get; set; }
        public virtual DbSet<tblH_Remittance_AdminFee_Update> tblH_Remittance_AdminFee_Update { get; set; }
        /// <summary>
        /// The view sets are registered as ordinary DbSets, and the lower-casing in OnModelCreating
        /// renames them exactly as it renames the tables above.
        /// </summary>
        public virtual DbSet<vw_Admin> vw_Admin { get; set; }
        public virtual DbSet<vw_Bank> vw_Bank { get; set; }
        public virtual DbSet<vw_Payment_Method> vw_Payment_Method { get; set; }
        public virtual DbSet<vw_User> vw_User { get; set; }
        public virtual DbSet<vw_User_KYC> vw_User_KYC { get; set; }
        public virtual DbSet<vw_User_Bank> vw_User_Bank { get; set; }
        public virtual DbSet<vw_Promo_Product> vw_Promo_Product { get; set; }
        public virtual DbSet<vw_Promo_Banner> vw_Promo_Banner { get; set; }
        public virtual DbSet<vw_Product_Electricity> vw_Product_Electricity { get; set; }
        public virtual DbSet<vw_Product_Pulsa> vw_Product_Pulsa { get; set; }
        public virtual DbSet<vw_Product_Water> vw_Product_Water { get; set; }
        public virtual DbSet<vw_Transaction> vw_Transaction { get; set; }
        public virtual DbSet<vw_Transaction_Topup> vw_Transaction_Topup { get; set; }
        public virtual DbSet<vw_Transaction_Transfer> vw_Transaction_Transfer { get; set; }
        public virtual DbSet<vw_Transaction_Transfer_Account> vw_Transaction_Transfer_Account { get; set; }
        public virtual DbSet<vw_Transaction_Withdraw> vw_Transaction_Withdraw { get; set; }
        public virtual DbSet<vw_Transaction_Electricity> vw_Transaction_Electricity { get; set; }
        public virtual DbSet<vw_Transaction_Water> vw_Transaction_Water { get; set; }
        public virtual DbSet<vw_Crypto_Exchange_Rate> vw_Crypto_Exchange_Rate { get; set; }
        public virtual DbSet<vw_Crypto_Exchange_Fee> vw_Crypto_Exchange_Fee { get; set; }
        public virtual DbSet<vw_Gold_Exchange_Price> vw_Gold_Exchange_Price { get; set; }
        public virtual DbSet<vw_Remittance_Rate> vw_Remittance_Rate { get; set; }
        public virtual DbSet<vw_Remittance_Fee> vw_Remittance_Fee { get; set; }
        public virtual DbSet<vwh_Crypto_Exchange_Rate_Update> vwh_Crypto_Exchange_Rate_Update { get; set; }
        public virtual DbSet<vwh_Crypto_Exchange_Fee_Update> vwh_Crypto_Exchange_Fee_Update { get; set; }
        public virtual DbSet<vwh_Remittance_Rate_Update> vwh_Remittance_Rate_Update { get; set; }
        public virtual DbSet<vwh_Remittance_AdminFee_Update> vwh_Remittance_AdminFee_Update { get; set; }
    }
}
