/*
 * Holds the HTML fragments from which a printed PU-6 pack is assembled. Each is a Templater20
 * template with {{ }} placeholders, {% if %} and {% for %} blocks, and filters such as ToDecimal,
 * ToDate and MonthNumToMonthName. PU6PackTitle is a complete page that closes its own markup and
 * ends with a page-break div. A form page is opened by PU6FormPart1 and left open.
 * PU6PeriodsHeader and PU6PeriodsTable may follow it, and PU6FormFooter must then close it with
 * the closing tags for the two divs PU6FormPart1 opens. All fragments are static fields, shared by
 * every caller.
 */
namespace VELLABEX.Nabivalka.PU6.Printing
{
    /// <summary>
    /// Exposes every fragment as a public static string read through the type name. The fragments
    /// share the class names page, border, padded, center and small_font, so the stylesheet of the
    /// page they are placed into decides their look.
    /// </summary>
    public class Templates
    {
        /// <summary>
        /// Sets nothing, since every fragment is a static field that exists without any instance.
        /// </summary>
        public Templates()
        {
            
        }

        /// <summary>
        /// Pack description page filled from unp, payerid, payername, packnum, pagecount, pu6type,
        /// paymentsum, contributionsum and contribution. The three money values appear only in the
        /// totals row chosen by pu6type: 1 or 5 initial, 2 or 7 corrective, 4 or 6 pension. With
        /// any other value, 3 included, no sums are shown. ToDecimal formats them with two decimals
        /// in ru-RU style, so 1234.5 prints as 1 234,50. Each cell also emits &amp;nbsp when
        /// pu6type differs from the first number of its pair, so pu6type 5 shows the sum followed
        /// by &amp;nbsp. The cancelling row always shows fixed crosses.
        /// </summary>
        public static string PU6PackTitle = 
            @"            
        <div class='page'>
          <div class='first_page'>
            <p style='text-align: center;'>Описание пачки документов персонифицированного учета,<br>содержащей формы ПУ-6 ""Индивидуальные сведения<br>на профессиональное пенсионное страхование""</p>

                <table class='border'>
		            <tr>
			            <td class='padded'>Сведения о плательщике страховых взносов:</td>
		            </tr>
		            <tr>
			            <td class='padded'>Идентификационный код&nbsp&nbsp&nbsp{{unp}}</td>
		            </tr>
		            <tr>
			            <td class='padded'>Учетный номер плательщика&nbsp&nbsp&nbsp{{payerid}}</td>
		            </tr>
		            <tr>
			            <td class='padded'>Наименование&nbsp&nbsp&nbsp{{payername}}</td>
		            </tr>
	            </table>

	            <br>
	            <span>Номер пачки {{packnum}}</span><br>
	            <span>Количество листов в пачке {{pagecount}}</span>
	            <br><br>

	            <table class='table'>
		            <tr>
			            <td width='150px' rowspan=2 style='text-align: center;'>Итого по типам форм</td>
			            <td colspan=2>Начислено(рублей)</td>
			            <td width='250px' rowspan=2>Сумма уплаченных<br>взносов на<br>профессиональное<br> пенсионное<br>страхование</td>
  		            </tr>
		            <tr>
			            <td width='250px'>выплат, на которые<br>начисляются взносы<br>на профессиональное<br>пенсионное<br> страхование</td>
			            <td width='250px'>взносов на профессиональное пенсионное страхование</td>
		            </tr>
		            <tr>
			            <td>Исходная</td>
			            <td>{%if pu6type in (1, 5) %}{{paymentsum | ToDecimal }}{% endif %}{%if pu6type != 1 %}&nbsp{%endif%}</td>
			            <td>{%if pu6type in (1, 5) %}{{contributionsum | ToDecimal }}{% endif %}{%if pu6type != 1 %}&nbsp{%endif%}</td>
			            <td>{%if pu6type in (1, 5) %}{{contribution | ToDecimal }}{% endif %}{%if pu6type != 1 %}&nbsp{%endif%}</td>
		            </tr>
		            <tr>
			            <td>Корректирующая</td>
			            <td>{%if pu6type in (2, 7) %}{{paymentsum | ToDecimal }}{% endif %}{%if pu6type != 2 %}&nbsp{%endif%}</td>
			            <td>{%if pu6type in (2, 7) %}{{contributionsum | ToDecimal }}{% endif %}{%if pu6type != 2 %}&nbsp{%endif%}</td>
			            <td>{%if pu6type in (2, 7) %}{{contribution | ToDecimal }}{% endif %}{%if pu6type != 2 %}&nbsp{%endif%}</td>
		            </tr>
		            <tr>
			            <td>Назначение пенсии</td>
			            <td>{%if pu6type in (4, 6) %}{{paymentsum | ToDecimal }}{% endif %}{%if pu6type != 4 %}&nbsp{%endif%}</td>
			            <td>{%if pu6type in (4, 6) %}{{contributionsum | ToDecimal }}{% endif %}{%if pu6type != 4 %}&nbsp{%endif%}</td>
			            <td>{%if pu6type in (4, 6) %}{{contribution | ToDecimal }}{% endif %}{%if pu6type != 4 %}&nbsp{%endif%}</td>
		            </tr>
		            <tr>
			            <td>Отменяющая</td>
			            <td style='text-align: center;'>Х</td>
			            <td style='text-align: center;'>Х</td>
			            <td style='text-align: center;'>Х</td>
		            </tr>
	            </table>
	            
                <br>

                    <table style='width: 100%; padding-top: 20px;'>
                        <tr>
                            <td>Руководитель ____________________</td> <td>__________________________________</td>
                        </tr>
                        <tr class='small_font'>
                            <td style='padding-left: 160px; padding-bottom: 25px;'>(подпись)</td>  <td style='padding-left:75px; padding-bottom: 25px;'>(инициалы, фамилия)</td>
                        </tr>
                        
                        <tr>
                            <td>Сдал<span style='margin-left: 65px;'>____________________</span></td> <td>__________________________________</td>
                        </tr>
                        <tr class='small_font'>
                            <td style='padding-left: 160px; padding-bottom: 25px;'>(подпись)</td> <td style='padding-left:75px; padding-bottom: 25px;'>(инициалы, фамилия)</td>
                        </tr>

                        <tr>
                            <td>Принял<span style='margin-left: 45px;'>____________________</span></td>  <td>__________________________________</td>
                        </tr>
                        <tr class='small_font'>
                            <td style='padding-left: 160px; padding-bottom: 25px;'>(подпись)</td>  <td style='padding-left:75px; padding-bottom: 25px;'>(инициалы, фамилия)</td> 
                        </tr>


                        <tr><td colspan='2'>__________________________</td></tr>
                        <tr class='small_font'><td colspan='2' style='padding-left: 50px;'>(Дата приема ДПУ)</td></tr>
                    </table>

          </div>
        </div>

        <div class='pagebreak'>&nbsp</div>
            ";

        /// <summary>
        /// Opens a form page and fills its header from pu6number, ensurancenum, lname, fname,
        /// mname, payerid, payername and tariff. Quarter boxes get X where quarter equals 1 to 4,
        /// and &amp;nbsp elsewhere. Items gives one bordered cell per element. The form-type boxes
        /// mark 1 or 5 as initial, 2 or 7 as corrective, 3 as cancelling and 4 or 6 as pension, and
        /// byConclusion 1 ticks the expertise box. Each element of sums adds a row of Month, shown
        /// by name so "3" becomes Март, PaymentSum and ContributionSum, with the paid column blank.
        /// Totals read paymentSumTotal, ContributionSumTotal and ContributionTotal, in that exact
        /// mixed case.
        /// </summary>
        public static string PU6FormPart1 =
            @"            
          <div class='page'>
            <div class='pu6form'>
                <div  class='pu6formheader'>Стр. {{pu6number}}</div>
                <div  class='pu6formheader'>Форма ПУ-6</div>
                <div class='header'><b> ИНДИВИДУАЛЬНЫЕ СВЕДЕНИЯ<br/>НА ПРОФЕССИОНАЛЬНОЕ ПЕНСИОННОЕ СТРАХОВАНИЕ</b></div>
                <p style='text-align: right;'>Тип формы</p>


                <table style='width: 550px; display: inline-block;'>
                    <tr>
                        <td colspan='3'>Страховой номер {{ensurancenum}}</td>
                    </tr>
                    <tr>
                        <td colspan='3'>Фамилия {{lname}}</td>
                    </tr>
                    <tr>
                        <td colspan='3'>Собственное имя {{fname}}</td>
                    </tr>
                    <tr>
                        <td colspan='3'>Отчество (если таковое имеется) {{mname}}</td>
                    </tr>
                    <tr>
                        <td rowspan=2 style='width:20px; text-align: left;'>Отчетный<br>Период:</td>
                        <td style='text-align: center;' width='151px'>Кварталы</td>
                        <td style='text-align: center;' width='151px'>Год</td>
                    </tr>
                    <tr>
                        <td>
                            <table style='padding-left: 15px;'>
                                <tr>
                                    <td width=26px class='border center'>{%if quarter = 1 %}X{% endif %}{%if quarter != 1 %}&nbsp{%endif%}</td>
                                    <td width=26px class='border center'>{%if quarter = 2 %}X{% endif %}{%if quarter != 2 %}&nbsp{%endif%}</td>
                                    <td width=26px class='border center'>{%if quarter = 3 %}X{% endif %}{%if quarter != 3 %}&nbsp{%endif%}</td>
                                    <td width=26px class='border center'>{%if quarter = 4 %}X{% endif %}{%if quarter != 4 %}&nbsp{%endif%}</td>
                                </tr>
                                <tr>
                                    <td width=26px class='center'>I</td>
                                    <td width=26px class='center'>II</td>
                                    <td width=26px class='center'>III</td>
                                    <td width=26px class='center'>IV</td>
                                </tr>
                            </table>
                        </td>
                        <td style='vertical-align: top; padding-top: 1px;'>
                            <table style='padding-left: 12px;'>
                                <tr>
                                    {% for it in items %}<td class='border center' style='width:26px; height: 21px;'>{{it}}</td>{% endfor %}
                                </tr>
                                <tr>
                                    <td colspan='4' style='height: 10px'>&nbsp</td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                </table>
                
                <table style='float: right; margin-right: 150px; margin-top: 30px;'>
                    <tr>
                        <td width=26px class='border center'>{%if pu6type in (1, 5) %}X{% endif %}{%if pu6type notin (1, 5) %} {% endif %}</td>
                        <td width='140px'>исходная</td>
                    </tr>
                    <tr>
                        <td width=26px class='border center'>{%if pu6type in (2, 7) %}X{% endif %}{%if pu6type notin (2, 7) %} {% endif %}</td>
                        <td width='140px'>корректирующая</td>
                    </tr>
                    <tr>
                        <td width=26px class='border center'>{%if pu6type = 3 %}X{% endif %}{%if pu6type != 3 %} {% endif %}</td>
                        <td width='140px'>отменяющая</td>
                    </tr>
                    <tr>
                        <td width='26px' class='border center'>{%if pu6type in (4, 6) %}X{% endif %}{%if pu6type notin (4, 6) %} {% endif %}</td>
                        <td>назначение пенсии</td>
                    </tr>                    
                </table>

                <table>
                    <tr><td>Сведения о плательщике страховых взносов:</td></tr>
                    <tr><td>Учетный номер плательщика&nbsp&nbsp&nbsp&nbsp<span>{{payerid}}</span></td></tr>
                    <tr><td>Наименование&nbsp&nbsp&nbsp&nbsp<span>{{payername}}</span></td></tr>
                    <tr><td>Тариф взносов на профессиональное пенсионное страхование (в процентах)&nbsp&nbsp&nbsp&nbsp<span>{{tariff}}</span></td></tr>
                </table>

                <br>
                
                <table>
                    <tr>
                      <td width='20px' class='border center'>{%if byConclusion = 1%}X{% endif %}{%if byConclusion != 1%} {% endif %}</td>
                      <td>Наличие заключения по результатам экспертизы условий труда на рабочих местах</td>
                    </tr>
                </table>
                
                <br>
                
                <div style='padding-left: 50px;'>1.Сведения о начислениях и взносах на профессиональное пенсионное страхование</div>
                
                <br>
                
                <table class='table' width='100%'>
                    <tr class='border'>
                        <td rowspan='2' class='border padded' width='9%' style='font-weight:bold'>Месяц</td>
                        <td colspan='2' class='border padded' width='58%' style='font-weight:bold'>Начислено (рублей)</td>
                        <td rowspan='2' class='border padded' width='33%' style='font-weight:bold'>Уплачено взносов на<br>профессиональное пенсионное<br>страхование (рублей)</td>
                    </tr>
                    <tr class='border'>
                        <td class='border padded' width='29%' style='font-weight:bold'><br>выплат, на которые начисляются<br>взносы на профессиональное<br>пенсионное страхование<br>&nbsp</td>
                        <td class='border padded' width='29%' style='font-weight:bold'>взносов на профессиональное<br>пенсионное страхование</td>
                    </tr>
        
                    {% for sum in sums %}
                        <tr class='border'>
                        <td class='border padded' style='text-align: left; font-size: 100%'>{{ sum.Month | MonthNumToMonthName }}</td>
                        <td class='border padded'>{{sum.PaymentSum | ToDecimal }}</td>
                        <td class='border padded'>{{sum.ContributionSum | ToDecimal }}</td>
                        <td class='border padded'>&nbsp</td>
                        </tr>
                    {% endfor %}

                    <tr class='border'>
                        <td class='border padded' style='text-align: left'>Итого</td>
                        <td class='border padded'>{{paymentSumTotal | ToDecimal }}</td>
                        <td class='border padded'>{{ContributionSumTotal | ToDecimal }}</td>
                        <td class='border padded'>{{ContributionTotal | ToDecimal }}</td>
                    </tr>
                </table>
                <br>
                     
         ";
         /// <summary>
         /// Section heading with no placeholders, so rendering leaves it as written. It is kept
         /// apart from PU6PeriodsTable, so it can be emitted ahead of the table or on its own.
         /// </summary>
         public static string PU6PeriodsHeader = @"
               <div style='padding-left: 50px;'>2.Сведения о работе с особыми условиями труда</div>
               <br>
            ";

        /// <summary>
        /// Table of work periods under special conditions, with one row per element of periods
        /// below two fixed heading rows. DateFrom and DateTo pass through ToDate. That filter
        /// accepts only dd.MM.yyyy text with H:mm:ss or HH:mm:ss time and prints it as a short date
        /// of the current culture. Text of any other shape prints unchanged, and DateTime.MinValue
        /// or one special input string prints as &amp;nbsp. FullProfessionCode, ActivityTypeCode,
        /// SpecialMark1 and SpecialMark2 are printed with no filter, exactly as the data holds
        /// them.
        /// </summary>
        public static string PU6PeriodsTable =
            @"
                <table class='table'>
                    <tr>
                        <td colspan='2' class='border padded' width='30%' style='font-weight:bold'>Период работы<br>с особыми условиями труда</td>
                        <td rowspan='2' class='border padded' width='16%' style='font-weight:bold'>Код профессии<br>(должности)</td>
                        <td rowspan='2' class='border padded' width='16%' style='font-weight:bold'>Вид деятельности<br>(код)</td>
                        <td colspan='2' class='border padded' width='38%' style='font-weight:bold'>Дополнительные<br>сведения</td>
                    </tr>
                     <tr>
                        <td class='border padded' width='15%' style='font-weight:bold'>начало</td>
                        <td class='border padded' width='15%' style='font-weight:bold'>окончание</td>
                        <td class='border padded' width='19%' style='font-weight:bold'>I</td>
                        <td class='border padded' width='19%' style='font-weight:bold'>II</td>
                    </tr>
                    {% for period in periods %}
                        <tr class='border padded'>
                        <td class='border padded'>{{period.DateFrom | ToDate }}</td>
                        <td class='border padded'>{{period.DateTo | ToDate }}</td>
                        <td class='border padded'>{{period.FullProfessionCode}}</td>
                        <td class='border padded'>{{period.ActivityTypeCode}}</td>
                        <td class='border padded'>{{period.SpecialMark1}}</td>
                        <td class='border padded'>{{period.SpecialMark2}}</td>
                    </tr>
                    {% endfor %}
                </table>
                        ";


        /// <summary>
        /// Closes a form page. It prints FillDate through ToDate and a signature block for the
        /// head. It then emits two closing div tags that match the page and pu6form divs opened by
        /// PU6FormPart1. Leaving it out, or emitting it twice, breaks the nesting of every later
        /// page in the document. It adds no page break of its own.
        /// </summary>
        public static string PU6FormFooter =
            @"
                <div style='padding-top: 35px; padding-bottom: 20px;'>Дата заполнения    {{FillDate | ToDate}}</div>
                
                <table style='width: 100%; padding-top: 20px;'>
                    <tr>
                        <td>Руководитель ____________________</td> <td>__________________________________</td>
                    </tr>
                    <tr class='small_font'>
                        <td style='padding-left: 160px; padding-bottom: 25px;'>(подпись)</td>  <td style='padding-left:75px; padding-bottom: 25px;'>(инициалы, фамилия)</td>
                    </tr>
                </table>
            </div>
         </div>
            ";


        /// <summary>
        /// An empty div carrying the same pagebreak class that ends PU6PackTitle, without the
        /// &amp;nbsp content that one has. It holds no placeholders and needs no rendering before
        /// use.
        /// </summary>
        public static string PageBreak = "<div class='pagebreak'></div>";
    }
}
