/*
 * Models manufacturer and supplier data: manufacturers with part numbers, warranty, lead time and
 * datasheets, each with distributors that carry package details, a distributor part number and
 * price quotes. Constructors either map from GraphQL types or take plain values.
 */
using GraphQLCodeGen.Types;
using System;
using System.Collections.Generic;
using static GraphQLCodeGen.Types.Manufacturer;
using Category = PLM_CAD.Core.Models.Components.Category;
using static GraphQLCodeGen.Types.Component;
using System.ComponentModel;

namespace PLM_CAD.Core.Models.Suppliers
{
    public class Manufacturer
    {
        public string name { get; set; }
        public Mpn mpn { get; set; }
        public Warranty warranty { get; set; }
        public Datasheet datasheet { get; set; }
        public LeadTime leadTime { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Starts as an empty list, so constructors can add to it and readers see no null unless
        /// the list is reassigned.
        /// </summary>
        public List<Distributor> distributors { get; set; } = new List<Distributor>();

        /// <summary>
        /// Wraps the single distributor in the list and builds the Mpn with an empty source.
        /// </summary>
        public Manufacturer(string name, string mpn, Distributor distributors, Datasheet datast)
        {
            this.name = name;
            this.mpn = new Mpn(mpn, string.Empty);
            this.distributors.Add(distributors);
            this.datasheet = datast;
        }

        public Manufacturer()
        {
        }

        /// <summary>
        /// Copies the part number, datasheet and description. Name and distributors are not set
        /// here, so name stays null and the list stays empty.
        /// </summary>
        public Manufacturer(GraphQLCodeGen.Types.Manufacturer graphQlManufacturer)
        {
            this.mpn = new Mpn(graphQlManufacturer.mpn);
            this.datasheet = new Datasheet(graphQlManufacturer.datasheet);
            this.description = graphQlManufacturer.description;
            // Warranty and lead time are created only when the nullable counts have values. For
            // example, leadTimeDays 14 gives LeadTime(14, "Days"), while null leaves leadTime
            // null.
            if (graphQlManufacturer.warrantyMonths is int warrantyValue)
            {
                this.warranty = new Warranty(warrantyValue, "Months");
            }
            if (graphQlManufacturer.leadTimeDays is int leadTimeValue)
            {
                this.leadTime = new LeadTime(leadTimeValue, "Days");
            }
        }
    }

    public class Creator
    {
        public string _id { get; set; }
        public string email { get; set; }
        public string role { get; set; }
        public string lastName { get; set; }
        public string firstName { get; set; }
    }
    /// <summary>
    /// A single key and value pair.
    /// </summary>
    public class spec
    {
        public string key { get; set; }
        public string value { get; set; }
    }
    public class Revision
    {
        public string _id { get; set; }
        public string revision { get; set; }
    }
    public class Mpn
    {
        public Mpn(string key, string source)
        {
            this.key = key;
            this.src = source;
        }

        /// <summary>
        /// Copies the key and source from the GraphQL UrlKey.
        /// </summary>
        public Mpn(UrlKey mpn)
        {
            this.key = mpn.key;
            this.src = mpn.src;
        }

        public string key { get; set; }
        public string src { get; set; }
    }

    public class Distributor
    {
        public Package package { get; set; }
        public Dpn dpn { get; set; }
        public string description { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Empty by default, so a distributor without quotes still enumerates.
        /// </summary>
        public List<Quotes> quotes { get; set; } = new List<Quotes>();
    }
    public class Package
    {
        public int quantity { get; set; }
        public string type { get; set; }
    }
    /// <summary>
    /// Price is held as a string and minimum quantity as a nullable int, so either can be absent.
    /// </summary>
    public class Quotes
    {
        public bool modified { get; set; }
        public string unitPriceState { get; set; }
        public string leadTimeState { get; set; }
        public bool isPrimary { get; set; }
        public LeadTime leadTime { get; set; }
        public int? minQuantity { get; set; }
        public string unitPrice { get; set; }
    }
    /// <summary>
    /// Pairs a number with its unit text. The GraphQL mapping uses "Days".
    /// </summary>
    public class LeadTime
    {
        public LeadTime(int value, string units)
        {
            this.value = value;
            this.units = units;
        }

        public int value { get; set; }
        public string units { get; set; }
    }
    public class Dpn
    {
        public string key { get; set; }
        public string src { get; set; }
    }
    /// <summary>
    /// Stores the month count in value next to its unit text, which is "Months" in the GraphQL
    /// mapping.
    /// </summary>
    public class Warranty
    {
        public Warranty(int warrantyMonths, string units)
        {
            this.value = warrantyMonths;
            this.units = units;
        }
        public int value { get; set; }
        public string units { get; set; }
    }
    public class Datasheet
    {
        public Datasheet()
        {
        }

        /// <summary>
        /// Copies only the source, so mcmasterDocuments stays null.
        /// </summary>
        public Datasheet(GraphQLCodeGen.Types.Datasheet datasheet)
        {
            this.src = datasheet.src;
        }

        public List<Object> mcmasterDocuments { get; set; }
        public string src { get; set; }
    }
}
