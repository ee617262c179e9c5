/*
 * Pairs two products, each with name, code and Id, side by side; only the second Id is nullable.
 */
using System;

namespace Brimera.Objects
{
    public class ProductIdMapping
    {
        public string ProductName1 { get; set; }
        public string ProductCode1 { get; set; }
        public Guid ProductId1 { get; set; }
        public Guid? ProductId2 { get; set; }
        public string ProductName2 { get; set; }
        public string ProductCode2 { get; set; }
    }
}
