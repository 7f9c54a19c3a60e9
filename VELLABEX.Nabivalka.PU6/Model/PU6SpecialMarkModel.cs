/*
 * Holds up to two special marks and renders them as a short label or as a tooltip. For the
 * tooltip, each mark code is looked up in a special-mark store shared by all instances. The parts
 * of the slash-separated code become labelled levels, preceded by a document prefix. Equality and
 * hashing compare both marks by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Utils;

namespace VELLABEX.Nabivalka.PU6.Model
{
    public class PU6SpecialMarkModel
    {
        public SpecialMarkDTO SpecialMark1 { get; set; }
        public SpecialMarkDTO SpecialMark2 { get; set; }

        /// <summary>
        /// The store is static, so every model reads from it; the static constructor fills it
        /// before first use, and assigning it swaps the store for all instances.
        /// </summary>
        public static ISpecialMarkDB SpecialMarkDB { get; set; }

        static PU6SpecialMarkModel()
        {
            SpecialMarkDB = new SpecialMarkDB();
        }

        public override string ToString()
        {
            // With no mark the result is a fixed placeholder text; with one mark it is that code
            // alone; with both it is the first code followed by the second in parentheses, such as
            // "A (B)".
            if (SpecialMark1 == null && SpecialMark2 == null)
            {
                return "Без особого показателя";
            }
            if (SpecialMark2 == null)
            {
                return string.Format("{0}", SpecialMark1.SpecialMarkCode);
            }
            if (SpecialMark1 == null)
            {
                return string.Format("{0}", SpecialMark2.SpecialMarkCode);
            }
            return string.Format("{0} ({1})", SpecialMark1.SpecialMarkCode, SpecialMark2.SpecialMarkCode);
        }

        public string GetToolTipText()
        {
            return ParseSpecialMarkCode();
        }

        private string ParseSpecialMarkCode()
        {
            string specialMarkToolTip = "";
            List<string> specialMarkCodes = new List<string>();
            if (SpecialMark1 != null) specialMarkCodes.Add(SpecialMark1.SpecialMarkCode);
            if (SpecialMark2 != null) specialMarkCodes.Add(SpecialMark2.SpecialMarkCode);
            foreach (string specialMarkCode in specialMarkCodes)
            {
                if (!String.IsNullOrEmpty(specialMarkCode))
                {
                    // The label list is rebuilt for each code because levels marked "-" are
                    // removed from it below.
                    List<string> lineNames = new List<string> {"", "Раздел", "Подраздел", "Пункт", "Подпункт", "Подподпункт"};
                    SpecialMarkDTO specialMark = SpecialMarkDB.GetSpecialMark(specialMarkCode);

                    // Parts 0 and 1 are not read; parts 2 to 6 feed the five levels, so the code
                    // must split into at least seven parts.
                    string[] startCodes = specialMarkCode.Split('/');

                    string lineCode = "";
                    // The first entry becomes the document prefix: a fixed list label for document
                    // 2.9, nothing for document 2.1 paragraph 2, and the record's Resolution
                    // otherwise.
                    if (specialMark.DocNum == "2.9")
                    {
                        lineNames[0] += " Перечень 2.9";
                    }
                    else if (!(specialMark.DocNum == "2.1" && specialMark.ParagraphNum == "2"))
                        lineNames[0] += specialMark.Resolution;
                    // Each pass either fills level i or removes it and steps i back, so the loop
                    // runs five times with indexCode going from 2 to 6. For parts "3", "1", "-",
                    // "-", "-" the levels become "Раздел 3" and "Подраздел 3.1", and the other
                    // three are dropped.
                    for (int i = 1, indexCode = 2; i < lineNames.Count; i++, indexCode++)
                    {
                        if (startCodes[indexCode] == "-")
                        {
                            lineNames.Remove(lineNames[i--]);
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(lineCode))
                            {
                                lineCode += ".";
                            }
                            lineCode += startCodes[indexCode];
                            lineNames[i] = lineNames[i] + " " + lineCode;
                        }
                    }
                    // When both marks are set, their texts are appended one after the other with
                    // no separator.
                    specialMarkToolTip += String.Join(" ", lineNames.ToArray());
                }
            }
            return specialMarkToolTip;
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because the types must match exactly, a subclass instance never compares equal.
            if (obj.GetType() != typeof(PU6SpecialMarkModel)) return false;
            return Equals((PU6SpecialMarkModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((SpecialMark1 != null ? SpecialMark1.GetHashCode() : 0) * 397) ^ (SpecialMark2 != null ? SpecialMark2.GetHashCode() : 0);
            }
        }

        public bool Equals(PU6SpecialMarkModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.SpecialMark1, SpecialMark1) && Equals(other.SpecialMark2, SpecialMark2);
        }
    }
}
