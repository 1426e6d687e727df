/*
 * Validates an imported budget file, CSV or XML, row by row against a stored catalogue of item
 * codes ("rubricas") and against lookup tables of units and warranty periods. Each row becomes a
 * Rubrica. Messages go into a LogValidacao list tagged ERRO or AVISO, while numErros keeps the
 * total that decides whether the file is valid. A second pass over all rows checks parent/child
 * consistency. The row list and the message list are then serialized to XML in the LOG folder. A
 * text report with the error count and elapsed time goes back to the calling form through
 * UpdateProgress, UpdateStatus and UpdateLog.
 */
using DalreVan.io;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DalreVan
{
  /// <summary>
  /// Stateless validator: GoValida does all the work, and results reach the caller only through the
  /// Sender form callbacks, the Rubrica objects appended to objList, and the files written under
  /// c:\DalreVan\LOG. objList is not cleared first, so any Rubrica already in it counts for the
  /// parent and duplicate-code checks.
  /// </summary>
  class Validar
  {
    //read DT from file and validate against the stored rubricas tables

    public void GoValida(string file_a_validar, string SGR_guid, FrmValidaFile Sender, DataTable dt, List<Rubrica> objList,
    string SGRname, TipoFicheiro tipo)
    {
      // Times the whole validation; the elapsed milliseconds are formatted into the report's
      // "Tempo decorrido" line at the end.
      Stopwatch sw;
      sw = Stopwatch.StartNew();

      // Collects both ERRO and AVISO entries. Both tags are five characters wide ("ERRO " keeps a
      // trailing space), so the report columns line up.
      List<LogValidacao> ListaErros = new List<LogValidacao>();


      // Total counted into the report; any value above zero makes the file "inválido". Code-format
      // problems count once per row, while every other failed check adds its own increment.
      int numErros = 0;
      // Kept as float so rowsLido / totRows in the progress formula is a fraction rather than
      // integer division that would stay at 0 until the last row.
      float rowsLido = 0;
      // File line number reported in messages; it comes from the row's position in the table, not
      // from the sorted iteration order.
      int numLinha = 0;

      try
      {
        // Reader for CSV input; it reports problems through a ref string instead of throwing.
        FileImport fimp = new FileImport();
        // Container the loaded table is added to before it is written to the LOG folder.
        DataSet dsout_rubricas = new DataSet("RUBRICAS");
        try
        {
          // The input schema is read from the application's start folder; if the file is missing,
          // ReadXmlSchema throws FileNotFoundException, which the catch below turns into the
          // "Configuração não encontrada" message and ends validation.
          var file = Path.Combine(Application.StartupPath, "rubricas-schema-input.xsd");
          dt.ReadXmlSchema(file);
          dt.DefaultView.Sort = "CodeRubrica"; //sort to ensure order

          // load the data..
          foreach (DataTable t in dsout_rubricas.Tables)
          {
            //for each data table initialize loading, so constraints will not be   checked at this moment
            t.BeginLoadData();
          }

          try
          {
            //Ficheiro CSV
            if (file_a_validar.ToLower().EndsWith(".csv"))
            {
              string res = "";
              // The reader returns the table to use from here on, so dt is replaced by its result.
              dt = fimp.GetDataTabletFromCSVFile(dt, file_a_validar, ref res);                
              if (res.Trim() != "") {
                ListaErros.Add(new LogValidacao("AVISO", 0, "Ficheiro", res));
              }
            }

            //Ficheiro XML
            if (file_a_validar.ToLower().EndsWith(".xml"))
            {
              // The whole file is read into memory and parsed from a MemoryStream, the same
              // byte-based approach used for the catalogue files below.
              DataSet ds = new DataSet();
              ds.ReadXml(new MemoryStream(File.ReadAllBytes(file_a_validar)));
              // Only the first table of the parsed XML is kept; Copy gives a table detached from
              // ds, so it can later be added to dsout_rubricas.
              dt = ds.Tables[0].Copy();
            }
          }

          catch (Exception ex) {
            // Any exception from CSV or XML loading lands here; it is logged, reported and counted
            // as one error, and the rest of the method still runs.
            ListaErros.Add(new LogValidacao("ERRO ", 0, "Ficheiro", ex.Message));
            numErros++;
            SimpleLogger.SimpleLog.Error(ex.Message, true);
          }

          // Pairs with the BeginLoadData loop above, which turns off constraint checking for each
          // table in dsout_rubricas while the data loads; EndLoadData turns it back on.
          foreach (DataTable t in dsout_rubricas.Tables)
          {
            //Start checking constraints
            t.EndLoadData();
          }

          // Marks every loaded row as Unchanged before the table is saved and iterated.
          dt.AcceptChanges();
          // DataSet.Tables.Add throws if dt already belongs to another DataSet; the XML branch
          // avoids this by working on a copy.
          dsout_rubricas.Tables.Add(dt);
          // Passes the loaded table to XMLutil.WriteXmlToFile with the LOG folder and the name
          // "file_validacao_em_curso".
          XMLutil.WriteXmlToFile(dt, "c:\\DalreVan\\LOG", "file_validacao_em_curso");
        }

        catch (FileNotFoundException)
        {
          // Reached when a FileNotFoundException escapes the block above, such as a missing schema
          // file; the user sees a message and nothing else runs.
          MessageBox.Show("Erro: Configuração não encontrada.");
          SimpleLogger.SimpleLog.Error("Erro: Configuração não encontrada.", true);
          return;
        }


        // controlo rubrica
        // The files are read as bytes: ReadXml(string) takes the path as a URI, which under Mono
        // names another file for a path that starts with c:\.
        DataSet dsAuxRubir = new DataSet();
        // Lookup data lives in a fixed STORE folder. The catalogue file depends on the SGR_guid
        // argument as "<guid>_Rubricas.xml", while units and warranty periods are shared files.
        var svStor = "c:\\DalreVan\\STORE";
        var filename = Path.Combine(svStor, SGR_guid + "_Rubricas.xml");
        dsAuxRubir.ReadXml(new MemoryStream(File.ReadAllBytes(filename)));
        // Only the first table of each lookup file is used; its columns RUBRICOD, MOVIMENT, NIVEL,
        // RUBRIDES, SIMBOLO and TPPRZDES are queried below.
        DataTable dtRub = dsAuxRubir.Tables[0];

        // controlo unidade
        DataSet dsAuxUnit = new DataSet();
        filename = Path.Combine(svStor, "Unidades.xml");
        dsAuxUnit.ReadXml(new MemoryStream(File.ReadAllBytes(filename)));
        // Unit table, searched by SIMBOLO to check the unit column of quantifiable rows.
        DataTable dtUnit = dsAuxUnit.Tables[0];

        // controlo prazo
        DataSet dsAuxPp = new DataSet();
        filename = Path.Combine(svStor, "PrazoGarantia.xml");
        dsAuxPp.ReadXml(new MemoryStream(File.ReadAllBytes(filename)));
        // Warranty table, searched by TPPRZDES to check the warranty column of quantifiable rows.
        DataTable dtPP = dsAuxPp.Tables[0];

        // Progress runs 2 before the row loop, up to 88 during it, then 94, 96 and 100 for the
        // final passes.
        Sender.UpdateProgress(2);
        // Used only as the divisor for progress; an empty table means the loop body never runs, so
        // there is no division by zero.
        var totRows = dt.Rows.Count;

        //put into arraylist/dat view to a pre-defined view (so it will be sorted/indexed automaticly)
        dt.DefaultView.Sort = "CodeRubrica ASC"; //sort list

        // Rows are visited in ascending code order, so a parent code such as "A-01" is handled
        // before "A-01.02"; the parent-exists check below depends on this.
        foreach (DataRowView drv in dt.DefaultView)
        {
          rowsLido++;
          numLinha = drv.Row.Table.Rows.IndexOf(drv.Row) + 2; //real row index

                        // Maps rows read onto 0–88: with 50 of 200 rows read, 50 / 200 * 88 = 22.
                        Sender.UpdateProgress(Convert.ToInt32(rowsLido / totRows * 88));
                       // Lets the form process pending messages between rows so the progress bar
                       // repaints during a long run.
                       Application.DoEvents();

                        // One Rubrica per input row; all findings for the row are written onto it
                        // and it is appended to objList at the end of the iteration.
                        Rubrica detalhe = new Rubrica();
          detalhe.LinhaFile = numLinha;

          //VALIDACOES BASE APLICABILIADADES A TODOS OS TIPOS DE FICHEIRO

          // VALIDAÇÕES COMUNS: Codigo da Rubrica e Descricao
          String rubcod = "";
          // Column 0 holds the code. Columns 1 to 5 are read below as description, unit, quantity,
          // unit price and warranty.
          String rubcodcomp = drv[0].ToString();
          // Reset before parsing: CodigoTesteSGR and OutrosTrabalhos9099 are set only when a 90–99
          // segment is found, and Tipo stays "?" until a catalogue branch assigns it.
          detalhe.CodigoTesteSGR = "";
          detalhe.OutrosTrabalhos9099 = false;
          detalhe.Tipo = "?";
          detalhe.Descricao = "";
          detalhe.DescricaoSGR = "";


          /* VALIDAÇÕES COMUNS: Codigo da Rubrica e Descricao */
          int Erro = 0;

          // Hyphen and dot are both turned into '#' so one split yields every segment: "A-01.02"
          // becomes "A#01#02" and then ["A", "01", "02"].
          var strRubCodeAux = rubcodcomp.Replace("-", "#").Replace(".", "#");
          string[] cods = strRubCodeAux.Split('#');

          if (cods == null || cods.Length == 0)
          {
            ListaErros.Add(new LogValidacao(
                "ERRO ",
                  numLinha,
                   rubcodcomp,
                   "Código de rubrica vazio."
                   ));
            Erro++;
          }
          else
          {
            // Rebuilds the code from its segments, so rubcod grows as "A-", "A-01.", "A-01.02."
            // and always ends with a separator.
            rubcod = "";

            bool first = true;
            foreach (var cod in cods)
            {
              // First segment (the chapter): accepted if it has length 1 or contains exactly one
              // ASCII letter, so "A" passes and "AB" fails.
              if (first)
              {
                rubcod += cod + "-";
                first = false;

                // if capitulo, code is leter
                if ((cod.Length == 1) ||
                  (Regex.Matches(cod, "[a-zA-Z]").Count == 1))
                {
                  //ok
                }
                else
                {
                  ListaErros.Add(new LogValidacao(
                        "ERRO ",
                          numLinha,
                           rubcodcomp,
                           "Código de rubrica deve iniciar com uma letra."
                           ));

                  Erro++;
                }
              }
              else
              {
                // Every later segment must be exactly two characters that int.TryParse accepts;
                // "1", "001" and "0A" each add one error.
                rubcod += cod + ".";

                // RULES FOR CAP 90 hmm outros trabalhos...
                // Code length 2
                if (cod.Length != 2)
                {
                  ListaErros.Add(new LogValidacao(
                          "ERRO ",
                           numLinha,
                           rubcodcomp,
                           "Código de rubrica deve ser constituido por pares de digitos separados por ponto."
                           ));

                  Erro++;
                }
                else
                {
                  // verificar se code é tudo digitos
                  bool res;
                  int val;
                  res = int.TryParse(cod, out val);
                  if (res)
                  {
                    // With two characters, val >= 90 means segments 90 to 99, which mark "outros
                    // trabalhos" rows.
                    if (val >= 90)
                    {
                      // Condição para codigo 90 -> 99, outros trabalhos
                      // the strategy, 
                      // if new did not yet found a 90-99 code, then change 64.3.01 to outros 
                      // on secon 64.3.90 if allready found 90-99 then not process
                      // put in variable OutrosTrabalhos9099 = true and change
                      // code for validation to all codes up to 90...
                      if (detalhe.OutrosTrabalhos9099)
                      {
                      }
                      else
                      {
                        // Only the first 90–99 segment sets the flag. CodigoTesteSGR is the code
                        // up to and including that segment: for "A-01.90.05", rubcod is "A-01.90."
                        // at that point, so the test code is "A-01.90", and the later "05" leaves
                        // it unchanged.
                        detalhe.OutrosTrabalhos9099 = true;
                        detalhe.CodigoTesteSGR = rubcod.Substring(0, rubcod.Length - 1);
                      }

                      //Outros Trabalhos
                      //aceitar ficheiro e enquadrar no SGR de outros trabalhos...
                    }
                  }
                  else
                  {
                    ListaErros.Add(new LogValidacao(
                        "ERRO ",
                          numLinha,
                           rubcodcomp,
                           "Código de rubrica deve ser constituido por pares de digitos separados por ponto."
                           ));

                    Erro++;
                  }
                }
              }
            }
          }
          // Erro holds the number of code-format problems found for this row. numErros grows by
          // one per row here, so "AB-1.2" logs three messages but adds only 1 to the total.
          detalhe.Erro = Erro;
          if (Erro > 0) numErros++;


          // The original text of column 0 is stored as Codigo, not the rebuilt rubcod.
          detalhe.Codigo = drv[0].ToString();
          if (detalhe.Codigo != null)
          {

            // Catalogue lookup key: the full code normally, or for a 90–99 row the prefix ending
            // at the first 90–99 segment, so "A-01.90.05" is looked up as "A-01.90".
            string TestValidSQL = detalhe.Codigo;
            if (detalhe.OutrosTrabalhos9099)
            {
              TestValidSQL = detalhe.CodigoTesteSGR;
            }

            // Single quotes are doubled for DataTable.Select syntax: a code O'B gives the filter
            // RUBRICOD = 'O''B'.
            var strFilterRubr = "RUBRICOD = '" + TestValidSQL.Replace("'", "''") + "'";

            // Records whether the lookup key exists in the catalogue; later, when unit or warranty
            // is missing, this decides between an AVISO with the catalogue value and an ERRO.
            detalhe.ValidadoNoSGR = false;

            // Only the first matching catalogue row is used for the values copied below.
            var selectedRows = dtRub.Select(strFilterRubr);
            if (selectedRows.Count() > 0)
            {
              detalhe.ValidadoNoSGR = true;

              if (!detalhe.OutrosTrabalhos9099)
              {

                // Catalogue row: quantifiable only when MOVIMENT is "1". Level, catalogue
                // description, unit and warranty are copied for the comparisons done later.
                detalhe.Tipo = "SGR";
                detalhe.Quantificavel = false;
                if (selectedRows[0].Field<string>("MOVIMENT") == "1")
                {
                  detalhe.Quantificavel = true;
                }

                int outNum;
                // If NIVEL is not an integer, TryParse leaves 0, so Nivel is 0 and no parent is
                // derived.
                Int32.TryParse(selectedRows[0].Field<string>("NIVEL"), out outNum);
                detalhe.Nivel = outNum;
                detalhe.DescricaoSGR = selectedRows[0].Field<string>("RUBRIDES");
                detalhe.UnidadeSGR = selectedRows[0].Field<string>("SIMBOLO");
                detalhe.PrazoGarantiaSGR = selectedRows[0].Field<string>("TPPRZDES");

                if (detalhe.Nivel > 1)
                {
                  // The parent is the code without its last three characters: "A-01.02" gives
                  // "A-01".
                  detalhe.CodigoPai = detalhe.Codigo.Substring(0, detalhe.Codigo.Length - 3);
                }
              }
              else {

                // "Outros trabalhos" row whose prefix is in the catalogue: quantifiable only when
                // the unit column is filled, and the level comes from the code length.
                detalhe.Tipo = "Outros No SGR";

                // is quantificalvel if fill unit field...
                if (string.IsNullOrEmpty(drv[2].ToString()))
                {
                  detalhe.Quantificavel = false;
                }
                else {
                  detalhe.Quantificavel = true;
                }

                  // Each level adds three characters: "A-01" has length 4, so (4 - 1) / 3 = 1;
                  // "A-01.90" has length 7, giving level 2.
                  detalhe.Nivel = (detalhe.Codigo.Length - 1) / 3;
                detalhe.Descricao = drv[1].ToString();

                // validar se tem descrição... só cap 90, se nivel_1, n pode ter unidade

                if (detalhe.Descricao.Trim() == "")
                {
                  // These rows must supply their own description, because the catalogue text
                  // belongs to the prefix and not to this row.
                  detalhe.Erro = detalhe.Erro + 1;
                  ListaErros.Add(new LogValidacao(
                      "ERRO ",
                        numLinha,
                         rubcodcomp,
                         "Rubrica Tipo 'Outros Trabalhos' não indica descrição."
                         ));

                  numErros++;

                }

                // Cleared so that no catalogue unit or warranty applies to this row; with the
                // 90–99 flag set, later unit and warranty checks only require the values to exist
                // in the lookup tables.
                detalhe.UnidadeSGR = null;
                detalhe.PrazoGarantiaSGR = null;


                if (detalhe.Nivel > 1)
                {
                  detalhe.CodigoPai = detalhe.Codigo.Substring(0, detalhe.Codigo.Length - 3);
                }

                // quantificavel e nivel 1 nao permitido ter unidade ou quantidade
                if (detalhe.Nivel == 1 && detalhe.Quantificavel)
                {
                  // A level-1 "outros" row carrying a unit would be quantifiable, which is
                  // rejected here.
                  detalhe.Erro = detalhe.Erro + 1;
                  ListaErros.Add(new LogValidacao(
                          "ERRO ",
                            numLinha,
                             rubcodcomp,
                             "Rubrica Tipo 'Outros Trabalhos' de primeiro nivel não pode ter quantidade e unidade."
                             ));

                  numErros++;

                }

              }

            }
            else
            {

              // Tipo not in SGR
              detalhe.Nivel = (detalhe.Codigo.Length - 1) / 3;
              // The code itself is not in the catalogue; level and description come from the row.
              detalhe.Descricao = drv[1].ToString();

              if (detalhe.OutrosTrabalhos9099)
              {

                // A 90–99 row whose prefix is also missing from the catalogue is always an error.
                detalhe.Tipo = "Outros";

                detalhe.Erro = detalhe.Erro + 1;
                ListaErros.Add(new LogValidacao(
                    "ERRO ",
                      numLinha,
                       rubcodcomp,
                       "Rubrica 'Outros Trabalhos' não está enquadrada no SGR: " + SGRname + "'."
                       ));

                numErros++;
              }
              else
              {

                // For an ordinary code absent from the catalogue, the row may still be an "i" item
                // under a catalogue parent, which is looked up next.
                if (detalhe.Nivel > 1)
                {
                  detalhe.CodigoPai = detalhe.Codigo.Substring(0, detalhe.Codigo.Length - 3);
                }

                // The catalogue key for an "i" child of a parent is the parent code plus ".i": for
                // "A-01.02" the key searched is "A-01.i".
                var siPai = detalhe.CodigoPai + ".i";
                // No codigo em questao, a aplicação Base aplica o codigo x.xx.xx.xxx.i
                if (siPai == "i")
                {
                  detalhe.Tipo = "N/A";
                  //NÃO ENCONTRADO

                  detalhe.Erro = detalhe.Erro + 1;
                  ListaErros.Add(new LogValidacao(
                      "ERRO ",
                        numLinha,
                         rubcodcomp,
                         "Rubrica não está enquadrada no SGR: " + SGRname + "'."
                         ));

                  numErros++;

                }
                else
                {
                  // Same quote doubling as the main lookup.
                  var strFilterPaiRubr = "RUBRICOD = '" + siPai.Replace("'", "''") + "'";
                  var selectedPaiRows = dtRub.Select(strFilterPaiRubr);
                  if (selectedPaiRows.Count() > 0)
                  {
                    //ENCONTRADO
                    detalhe.Quantificavel = true;
                    // A matching "i" entry makes the row a quantifiable item that inherits unit
                    // and warranty from that entry, and it must have its own description.
                    detalhe.Tipo = "i";
                    detalhe.UnidadeSGR = selectedPaiRows[0].Field<string>("SIMBOLO");
                    detalhe.PrazoGarantiaSGR = selectedPaiRows[0].Field<string>("TPPRZDES");

                    if (detalhe.Descricao.Trim() == "")
                    {
                      detalhe.Erro = detalhe.Erro + 1;
                      ListaErros.Add(new LogValidacao(
                            "ERRO ",
                              numLinha,
                               rubcodcomp,
                               "Rubrica 'i' não indica descrição."
                               ));

                      numErros++;
                    }

                  }
                  else
                  {
                    // Neither the code nor a parent ".i" entry exists in the catalogue.
                    detalhe.Tipo = "N/A";
                    //NÃO ENCONTRADO

                    detalhe.Erro = detalhe.Erro + 1;
                    ListaErros.Add(new LogValidacao(
                        "ERRO ",
                          numLinha,
                           rubcodcomp,
                           "Rubrica não está enquadrada no SGR: '" + SGRname + "'."
                           ));

                    numErros++;
                  }
                }


              }

            }

            // validar pai existente
            if (detalhe.Nivel > 1)
            {
              //veriifcar se codigo Pai esta na lista, é pai
              Rubrica cPai = objList.FirstOrDefault(o => o.Codigo == detalhe.CodigoPai);
              // Only rows already in objList are searched, so the parent must appear earlier in
              // code order or be passed in by the caller. Marking TemFilhos here is repeated for
              // all rows after the loop.
              if (cPai != null)
              {
                cPai.TemFilhos = true;
              }
              else
              {
                detalhe.Erro = detalhe.Erro + 1;
                ListaErros.Add(new LogValidacao(
                            "ERRO ",
                               numLinha,
                               rubcodcomp,
                               "Rubrica pai não está definida."
                               ));

                numErros++;
              }
            }


            //verificar se código rubrica já existe
            Rubrica cRubrica = objList.FirstOrDefault(o => o.Codigo == detalhe.Codigo);
            // Only earlier rows are compared, so the first occurrence of a code is accepted and
            // every later repeat is flagged.
            if (cRubrica != null)
            {
              detalhe.Erro = detalhe.Erro + 1;
              ListaErros.Add(new LogValidacao(
                          "ERRO ",
                             numLinha,
                             rubcodcomp,
                             "Código de rubrica repetido."
                             ));

              numErros++;
            }


            /* VALIDAÇÕES CASO aconteçam já nomeadas em S26*/
            //1)caso aconteça em linha tipo N/A

            if (detalhe.Tipo != "N/A")
            {

              /* 2) OK caso a descrição seja diferente do SGR */
              detalhe.Descricao = drv[1].ToString();
              // Of the types set above, only catalogue rows ("SGR") reach this comparison; "i" and
              // both "outros" types keep their own text.
              if ((detalhe.Tipo != "i") && (detalhe.Tipo != "Outros") && (detalhe.Tipo != "Outros No SGR"))
              { // iif has to be equal to father -- if outros -- not need check
                // Both texts are normalized the same way before comparing: lowercased, trimmed,
                // ';' to '|', '"' to '“' and line breaks to spaces, so "Betão; armado" equals
                // "betão| armado".
                if (detalhe.Descricao.ToLower().TrimStart().TrimEnd().Replace(";", "|").Replace("\"", "“").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ")
                  != detalhe.DescricaoSGR.ToLower().TrimStart().TrimEnd().Replace(";", "|").Replace("\"", "“").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " "))
                {
                  ListaErros.Add(new LogValidacao(
                        "ERRO ",
                              numLinha,
                              detalhe.Codigo,
                              "Descrição apresenta diferenças relativamente ao especificado no SGR."
                               ));


                  numErros++;
                  // On mismatch the stored description takes the catalogue text.
                  detalhe.Descricao = detalhe.DescricaoSGR; // correct description
                }
              }



              /* Validações de Itens Quantificáveis */
              if (detalhe.Quantificavel)
              {

                /* 3)Se NOME UNIDADE NAO ESTIVER INDICADO nem FOR DEFAULT -> se validado no SGR... preenche a unidade do SGR -> CORRIGIDO*/

                detalhe.Unidade = drv[2].ToString();
                // A blank unit is an error unless the lookup key was found in the catalogue; then
                // the catalogue unit is taken and only an AVISO is logged.
                if (detalhe.Unidade.Trim() == "")
                {
                  if (!detalhe.ValidadoNoSGR)
                  {
                    ListaErros.Add(new LogValidacao(
                      "ERRO ",
                            numLinha,
                            detalhe.Codigo,
                            "Unidade: '" + detalhe.Unidade + "' não especificada."
                             ));


                    numErros++;
                  }
                  else
                  {
                    ListaErros.Add(new LogValidacao(
                      "AVISO",
                            numLinha,
                            detalhe.Codigo,
                            "Unidade não indicada: '" + detalhe.Unidade + "' Assume o especificado no SGR: '" + detalhe.UnidadeSGR + "'."
                             ));

                    // For "i" rows UnidadeSGR came from the parent ".i" entry, so the inherited
                    // unit is used.
                    detalhe.Unidade = detalhe.UnidadeSGR;
                  }
                }
                else
                {

                  /* 4) Caso NOME UNIDADE NÃO EXISTA -> Erro*/
                  dtUnit.CaseSensitive = false;
                  // With CaseSensitive off on the unit table, "M2" matches a stored "m2".
                  var strFilterUnit = "SIMBOLO = '" + detalhe.Unidade.Replace("'", "''") + "'";
                  var selectedUnitRows = dtUnit.Select(strFilterUnit);
                  if (selectedUnitRows.Count() == 0)
                  {
                    ListaErros.Add(new LogValidacao(
                      "ERRO ",
                            numLinha,
                            detalhe.Codigo,
                            "Unidade: '" + detalhe.Unidade + "' não reconhecida."
                             ));


                    numErros++;
                  }
                  else
                  {
                    /* 5)Caso o NOME da UNIdade não coincida c/ o do SGR... ERRO */
                    if (!detalhe.OutrosTrabalhos9099)
                    {
                      //rubricas nao de outros trabalhos
                      if (detalhe.Tipo == "i")
                      {
                        // For "i" rows the unit must equal, ignoring case, the one on the parent
                        // ".i" entry.
                        if (detalhe.Unidade.ToLower() != detalhe.UnidadeSGR.ToLower())
                        {
                          ListaErros.Add(new LogValidacao(
                                  "ERRO ",
                          numLinha,
                                  detalhe.Codigo,
                                  "Unidade: '" + detalhe.Unidade + "' diferente do especificado na rubrica Pai do SGR: '" + detalhe.UnidadeSGR + "'."
                                   ));

                          numErros++;
                        }
                        else
                        {
                          // Equal apart from case: the stored unit takes the catalogue spelling,
                          // so "M2" becomes "m2".
                          if (detalhe.Unidade != detalhe.UnidadeSGR)
                          {
                            detalhe.Unidade = detalhe.UnidadeSGR;
                          }
                        }
                      }
                      else
                      {
                        // Catalogue rows compare against their own catalogue unit, with the same
                        // case-insensitive rule.
                        if (detalhe.Unidade.ToLower() != detalhe.UnidadeSGR.ToLower())
                        {
                          ListaErros.Add(new LogValidacao(
                                  "ERRO ",
                          numLinha,
                                  detalhe.Codigo,
                                  "Unidade: '" + detalhe.Unidade + "' diferente do especificado no SGR: '" + detalhe.UnidadeSGR + "'."
                                   ));

                          numErros++;
                        }
                        else
                        {
                          if (detalhe.Unidade != detalhe.UnidadeSGR)
                          {
                            detalhe.Unidade = detalhe.UnidadeSGR;
                          }
                        }
                      }
                    }
                    else
                    {
                      //em outros trabalhos, o codigo e a descrição e unidade podem ser diferentes do que consta no SGR    
                    }
                  }


                }

                /* 7) Garantia NOME garantia não está preenhido -> ERRO */

                detalhe.PrazoGarantia = drv[5].ToString();
                // Warranty follows the same rules as unit: it may be missing for catalogue rows,
                // must exist in PrazoGarantia.xml, and must equal the catalogue value apart from
                // case. An "outros trabalhos" row has no catalogue warranty to take, so it must
                // give its own.
                if (detalhe.PrazoGarantia.Trim() == "")
                {

                  if (!detalhe.ValidadoNoSGR || detalhe.OutrosTrabalhos9099)
                  {
                    ListaErros.Add(new LogValidacao(
                          "ERRO ",
                          numLinha,
                          detalhe.Codigo,
                          "Prazo de Garantia: '" + detalhe.PrazoGarantia + "' não especificado."
                           ));


                    numErros++;
                  }
                  else
                  {
                    ListaErros.Add(new LogValidacao(
                      "AVISO",
                            numLinha,
                            detalhe.Codigo,
                            "Prazo de Garantia não indicado: '" + detalhe.PrazoGarantia + "' Assume o especificado no SGR:'" + detalhe.PrazoGarantiaSGR + "'."
                             ));

                    detalhe.PrazoGarantia = detalhe.PrazoGarantiaSGR;
                  }
                }
                else
                {

                  /* 8) Caso nome garantia não exista -> ERRO */
                  dtPP.CaseSensitive = false;
                  // Warranty text is escaped the same way and matched case-insensitively against
                  // TPPRZDES.
                  var strFilterPP = "TPPRZDES = '" + detalhe.PrazoGarantia.Replace("'", "''") + "'";
                  var selectedPPRows = dtPP.Select(strFilterPP);
                  // A warranty text not found in PrazoGarantia.xml logs the same message as a
                  // blank one.
                  if (selectedPPRows.Count() == 0)
                  {
                    ListaErros.Add(new LogValidacao(
                          "ERRO ",
                          numLinha,
                          detalhe.Codigo,
                          "Prazo de Garantia: '" + detalhe.PrazoGarantia + "' não especificado."
                           ));

                    numErros++;
                  }
                  else
                  {
                    /* 9) se NOMEGARANTIA diferente do sgr PROG garantia inválida*/
                    if (!detalhe.OutrosTrabalhos9099)
                    {
                      //rubricas nao de outros trabalhos
                      if (detalhe.Tipo == "i")
                      {
                        // For "i" rows the warranty must match the parent ".i" entry ignoring
                        // case, and on a match it takes the catalogue spelling.
                        if (detalhe.PrazoGarantia.ToLower() != detalhe.PrazoGarantiaSGR.ToLower())
                        {
                          ListaErros.Add(new LogValidacao(
                                  "ERRO ",
                          numLinha,
                                  detalhe.Codigo,
                                  "Prazo de Garantia: '" + detalhe.PrazoGarantia + "' diferente do especificado na rubrica Pai do SGR: '" + detalhe.PrazoGarantiaSGR + "'."
                                   ));

                          numErros++;
                        }
                        else
                        {
                          if (detalhe.PrazoGarantia != detalhe.PrazoGarantiaSGR)
                          {
                            detalhe.PrazoGarantia = detalhe.PrazoGarantiaSGR;
                          }
                        }
                      }
                      else
                      {
                        // Catalogue rows compare against their own warranty value.
                        if (detalhe.PrazoGarantia.ToLower() != detalhe.PrazoGarantiaSGR.ToLower())
                        {
                          ListaErros.Add(new LogValidacao(
                                  "ERRO ",
                          numLinha,
                                  detalhe.Codigo,
                                  "Prazo de Garantia: '" + detalhe.PrazoGarantia + "' diferente do especificado no SGR: '" + detalhe.PrazoGarantiaSGR + "'."
                                   ));

                          numErros++;
                        }
                        else
                        {
                          if (detalhe.PrazoGarantia != detalhe.PrazoGarantiaSGR)
                          {
                            detalhe.PrazoGarantia = detalhe.PrazoGarantiaSGR;
                          }
                        }
                      }
                    }
                    else
                    {
                      //em outros trabalhos, o codigo e a descrição e unidade podem ser diferentes do que consta no SGR                        
                    }
                  }
                }


                /* 10) Caso Quantidade seja Zero ou nao preenchida --- ERRO*/

                if (string.IsNullOrEmpty(drv[3].ToString()))
                {
                  // A blank quantity is stored as 0 and counted as an error.
                  detalhe.Quantidade = 0;

                  ListaErros.Add(new LogValidacao(
                                  "ERRO ",
                          numLinha,
                                  detalhe.Codigo,
                                  "Quantidade inválida ou igual a 0,00."
                                   ));

                  numErros++;
                }
                else
                {

                  try
                  {
                    // Convert.ToDecimal parses with the current culture, so the accepted decimal
                    // separator depends on the machine settings.
                    detalhe.Quantidade = Convert.ToDecimal(drv[3].ToString());

                    if (detalhe.Quantidade <= 0)
                    {
                      ListaErros.Add(new LogValidacao(
                          "ERRO ",
                              numLinha,
                              detalhe.Codigo,
                              "Quantidade têm de ser superior a 0,000"
                               ));

                      numErros++;
                    }

                    // validar 3 casas decimais
                    int bitsEscala = decimal.GetBits(detalhe.Quantidade)[3];
                    // A decimal keeps its scale in bits 16–23 of GetBits()[3], which is byte 2 on
                    // a little-endian machine. Trailing zeros count: "2.5000" parses with scale 4
                    // and is rejected even though its value has one decimal.
                    Byte[] bytesEscala = BitConverter.GetBytes(bitsEscala);
                    int casasDecimais = bytesEscala[2];


                    if (casasDecimais > 3)
                    {
                      ListaErros.Add(new LogValidacao(
                                        "ERRO ",
                                        numLinha,
                                        detalhe.Codigo,
                                        "Quantidade inválida - mais do que três casas decimais"
                                         ));

                      numErros++;
                    }


                  }
                  catch (FormatException)
                  {
                    // Text that is not a number; this message is worded the same as the
                    // zero-quantity one.
                    ListaErros.Add(new LogValidacao(
                      "ERRO ",
                            numLinha,
                            detalhe.Codigo,
                            "Quantidade inválida ou igual a 0,000"
                             ));

                    numErros++;
                  }
                  catch (OverflowException)
                  {
                    // A number too large for decimal is reported as an invalid quantity.
                    ListaErros.Add(new LogValidacao(
                                        "ERRO ",
                                        numLinha,
                                        detalhe.Codigo,
                                        "Quantidade inválida ou igual a 0,00."
                                         ));

                    numErros++;
                  }
                  catch (Exception ex)
                  {
                    // Any other parse failure is also logged to the application log.
                    SimpleLogger.SimpleLog.Error(ex.Message, true);
                    ListaErros.Add(new LogValidacao(
                                        "ERRO ",
                                        numLinha,
                                        detalhe.Codigo,
                                        "Quantidade inválida."
                                         ));

                    numErros++;
                  }
                }


                /* 11) Caso seja LPU ou ECU e Preço unitario for zero ou nao indicado --- ERRO */

                if (string.IsNullOrEmpty(drv[4].ToString()))
                {
                  // preco nao é valido nos casos Quantitativo Medicoes...
                  if ((tipo == TipoFicheiro.LPU) || (tipo == TipoFicheiro.ECU))
                  {
                    // A missing price is an error only for LPU and ECU files; other file types
                    // leave it blank without a message.
                    detalhe.PrecoUnitario = 0;

                    ListaErros.Add(new LogValidacao(
                                    "ERRO ",
                            numLinha,
                                    detalhe.Codigo,
                                    "Preço unitário não indicado ou igual a zero"
                                     ));

                    numErros++;
                  }
                }
                else
                {

                  try
                  {
                    detalhe.PrecoUnitario = Convert.ToDecimal(drv[4].ToString());

                    //LPU
                    //Preco 0 -> aviso
                    //Preco existe -> ERR02

                    //ECU
                    //Preco 0 -> ERR01
                    //Preco existe -> ERR02

                    //QMED
                    //Preco -> ERR 03


                    switch (tipo)
                    {

                      // LPU accepts a zero price with an AVISO, but that AVISO also raises
                      // numErros, so a zero price makes an LPU file invalid.
                      case TipoFicheiro.LPU:
                        if (detalhe.PrecoUnitario == 0)
                        {
                          ListaErros.Add(new LogValidacao(
                                          "AVISO",
                                          numLinha,
                                          detalhe.Codigo,
                                          "Preço unitário igual a zero"
                                           ));

                          numErros++;
                        }


                        // Negative LPU prices are errors.
                        if (detalhe.PrecoUnitario < 0)
                        {
                          ListaErros.Add(new LogValidacao(
                                "ERRO ",
                                numLinha,
                                detalhe.Codigo,
                                "Preço unitário não pode ser inferior a zero"
                                 ));

                          numErros++;
                        }


                        // Same scale read as for quantity, limited to two decimals: "10.125" has
                        // scale 3 and is rejected.
                        int bitsEscalaLPU = decimal.GetBits(detalhe.PrecoUnitario)[3];
                        Byte[] bytesEscalaLPU = BitConverter.GetBytes(bitsEscalaLPU);
                        int casasDecimaisLPU = bytesEscalaLPU[2];

                        if (casasDecimaisLPU > 2)
                        {

                          ListaErros.Add(new LogValidacao(
                            "ERRO ",
                                  numLinha,
                                  detalhe.Codigo,
                                  "Preço unitário com mais do que duas casas decimais."
                                   ));

                          numErros++;

                        }

                        break;

                      case TipoFicheiro.ECU:

                        // ECU requires a price strictly above zero, with at most two decimals.
                        if (detalhe.PrecoUnitario <= 0)
                        {

                          ListaErros.Add(new LogValidacao(
                            "ERRO ",
                                  numLinha,
                                  detalhe.Codigo,
                                  "Preço unitário têm de ser superior a zero"
                                   ));

                          numErros++;
                        }

                        int bitsEscalaECU = decimal.GetBits(detalhe.PrecoUnitario)[3];
                        Byte[] bytesEscalaECU = BitConverter.GetBytes(bitsEscalaECU);
                        int casasDecimaisECU = bytesEscalaECU[2];

                        if (casasDecimaisECU > 2)
                        {

                          ListaErros.Add(new LogValidacao(
                                "ERRO ",
                                numLinha,
                                detalhe.Codigo,
                                "Preço unitário com mais do que duas casas decimais."
                                 ));

                          numErros++;
                        }

                        break;

                      case TipoFicheiro.MQT:
                        // MQT files must not carry a price; any non-zero value is an error, while
                        // a blank or zero price passes.
                        if (detalhe.PrecoUnitario != 0)
                        {
                          ListaErros.Add(new LogValidacao(
                                "ERRO ",
                                  numLinha,
                                  detalhe.Codigo,
                                  "Tipo de ficheiro selecionado (MQT) não deve incluir preço unitário."
                                   ));

                          numErros++;
                        }

                        break;


                    }

                  }
                  catch (FormatException)
                  {
                    // A price that fails to parse is reported only for LPU and ECU; for other file
                    // types it is ignored.
                    if ((tipo == TipoFicheiro.LPU) || (tipo == TipoFicheiro.ECU))
                    {
                      ListaErros.Add(new LogValidacao(
                                    "ERRO ",
                                  numLinha,
                                        detalhe.Codigo,
                                        "Preço unitário inválido."
                                         ));

                      numErros++;
                    }
                  }
                  catch (OverflowException)
                  {
                    if ((tipo == TipoFicheiro.LPU) || (tipo == TipoFicheiro.ECU))
                    {
                      ListaErros.Add(new LogValidacao(
                                    "ERRO ",
                                  numLinha,
                                        detalhe.Codigo,
                                        "Preço unitário inválido."
                                         ));

                      numErros++;
                    }

                  }
                  catch (Exception ex)
                  {
                    // Unexpected errors are reported for every file type and also logged.
                    SimpleLogger.SimpleLog.Error(ex.Message, true);
                    ListaErros.Add(new LogValidacao(
                                    "ERRO ",
                                  numLinha,
                                        detalhe.Codigo,
                                        "Preço unitário inválido."
                                         ));

                    numErros++;
                  }
                }

                // Line value uses whatever PrecoUnitario and Quantidade hold; a field that was
                // left blank or failed to parse contributes its default or earlier value.
                detalhe.Valor = detalhe.PrecoUnitario * detalhe.Quantidade;


              }
              else
              {

                //Item Não Quantificavel -> Não deve ter unidade, garantia etc...
                // if not quantificavel not need search for SGR, only validate for fill
                if (!string.IsNullOrEmpty(drv[2].ToString()))
                {
                  // A non-quantifiable row must leave unit, quantity, price and warranty (columns
                  // 2–5) blank; each filled column is its own error.
                  detalhe.Erro = detalhe.Erro + 1;
                  ListaErros.Add(new LogValidacao(
                                      "ERRO ",
                                    numLinha,
                                      detalhe.Codigo,
                                      "Rubrica não quantificavel, mas indica Unidade: " + drv[2].ToString()
                                       ));

                  numErros++;
                }

                if (!string.IsNullOrEmpty(drv[3].ToString()))
                {
                  detalhe.Erro = detalhe.Erro + 1;
                  ListaErros.Add(new LogValidacao(
                                      "ERRO ",
                                    numLinha,
                                      detalhe.Codigo,
                                      "Rubrica não quantificavel, mas indica quantidade: " + drv[3].ToString()
                                       ));

                  numErros++;
                }

                if (!string.IsNullOrEmpty(drv[4].ToString()))
                {
                  detalhe.Erro = detalhe.Erro + 1;
                  ListaErros.Add(new LogValidacao(
                                      "ERRO ",
                                    numLinha,
                                      detalhe.Codigo,
                                      "Rubrica não quantificavel, mas indica Preco unitário: " + drv[4].ToString()
                                       ));

                  numErros++;
                }

                if (!string.IsNullOrEmpty(drv[5].ToString()))
                {
                  detalhe.Erro = detalhe.Erro + 1;
                  ListaErros.Add(new LogValidacao(
                                      "ERRO ",
                                    numLinha,
                                      detalhe.Codigo,
                                      "Rubrica não quantificavel, mas indica Prazo Garantia: " + drv[5].ToString()
                                       ));

                  numErros++;
                }
              }
            }
          }

          // Every row is added, including rows with errors, so later rows can find it as a parent
          // or as a duplicate.
          objList.Add(detalhe);

        }


        // Validações relativas a Rubricas pai-filho no mesmo ficheiro
        Sender.UpdateProgress(94);

        // Second pass over the whole list: a row has children if any other row names it as
        // CodigoPai. This is quadratic in the number of rows.
        foreach (Rubrica r in objList)
        {
          Rubrica filho = objList.FirstOrDefault(o => o.CodigoPai == r.Codigo);
          if (filho != null) r.TemFilhos = true;
        }


        Sender.UpdateProgress(96);
        Application.DoEvents();

        // Structure rules: a row may not be both quantifiable and a parent, and a row that is
        // neither is an error unless it is N/A.
        foreach (Rubrica r in objList)
        {
          //Tem filhos e é quantificavel
          if (r.Quantificavel && r.TemFilhos)
          {
            numErros++;
            r.Erro = r.Erro + 1;
            ListaErros.Add(new LogValidacao(
                          "ERRO ",
                             r.LinhaFile,
                             r.Codigo,
                             "Rubrica tem filhos e é quantificavel."
                             ));
          }

          //Nao tem filhos e não é quantificavel
          if ((!r.Quantificavel && !r.TemFilhos) && r.Tipo != "N/A")
          {
            {
              // N/A rows are excluded; they already carry a not-in-catalogue error from the main
              // loop.
              numErros++;
              r.Erro = r.Erro + 1;
              ListaErros.Add(new LogValidacao(
                            "ERRO ",
                               r.LinhaFile,
                               r.Codigo,
                               "Rubrica não tem filhos nem é quantificavel."
                               ));

            }
          }
        }

        /* Escrever ficheiro de output e LOG */

        try
        {
          // All rows with their corrections and error counts are serialized to
          // obj_validacao_em_curso.xml, overwriting any earlier file.
          var filePath = "c:\\DalreVan\\LOG";
          XmlSerializer serializer = new XmlSerializer(typeof(List<Rubrica>));
          string file = Path.Combine(filePath, "obj_validacao_em_curso.xml");
          bool append = false;
          Encoding enc = Encoding.GetEncoding("UTF-8");
          // append is false and the encoding is UTF-8, so each run replaces the file's content.
          using (StreamWriter str = new StreamWriter(file, append, enc))
          {
            // Any serialization failure is rethrown and ends in the outer catch, so no report is
            // produced.
            serializer.Serialize(str, objList);
          }
        }
        catch (Exception ex) { throw ex; }

        try
        {
          var filePath = "c:\\DalreVan\\LOG";
          // The message list goes to obj_erros.xml in the same folder, also overwritten on each
          // run.
          XmlSerializer serializer = new XmlSerializer(typeof(List<LogValidacao>));
          string file = Path.Combine(filePath, "obj_erros.xml");
          bool append = false;
          Encoding enc = Encoding.GetEncoding("UTF-8");
          using (StreamWriter str = new StreamWriter(file, append, enc))
          {
            serializer.Serialize(str, ListaErros);
          }
        }
        catch (Exception ex) { throw ex; }




        /* Finalizar */
        sw.Stop();
        // Taken before the report is built, so the report's own formatting is not part of the
        // timing.
        var elapsed = sw.ElapsedMilliseconds;


        //criar txt de saida
        ListaErros.Sort();

        // The sort just before this uses LogValidacao's own ordering, which requires LogValidacao
        // to be comparable.
        StringBuilder sbLog = new StringBuilder();
        foreach (LogValidacao m in ListaErros)
        {
          // Each message becomes one fixed-width line: tag, line number padded to 5, code padded
          // to 35, then the text, as in "ERRO : linha    12 Rubrica: A-01.02 ...".
          sbLog.AppendLine(m.Tipo + ": linha " + Convert.ToString(m.Linha).PadLeft(5) + " Rubrica: " + m.Rubrica.PadRight(35) + " " + m.Texto);
        }

        sbLog.AppendLine("");
        sbLog.AppendLine("Ficheiro ...............: " + file_a_validar);
        sbLog.AppendLine("");

        System.Type type = typeof(TipoFicheiro);
        // Reads the DescriptionAttribute of the TipoFicheiro member to print a readable file type;
        // every member used here must carry that attribute, or attributes[0] fails.
        System.Reflection.MemberInfo[] memInfo = type.GetMember(tipo.ToString());
        object[] attributes = memInfo[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
        string tipoStr = ((System.ComponentModel.DescriptionAttribute)attributes[0]).Description;
        sbLog.AppendLine("Validação efetuada .....: " + tipoStr);
        sbLog.AppendLine("");

        sbLog.AppendLine("Versão SGR utilizada ...: " + SGRname);
        sbLog.AppendLine("");
        sbLog.AppendLine("Nº de erros encontrados : " + numErros.ToString());
        sbLog.AppendLine("");

        // The verdict depends only on numErros, so AVISO entries that do not raise numErros leave
        // the file valid.
        if (numErros > 0)
        {
          sbLog.AppendLine("Ficheiro inválido");
        }
        else
        {
          sbLog.AppendLine("Ficheiro é válido");
        }
        sbLog.AppendLine("");

        string timeOut = "";
        TimeSpan elapsedTime = TimeSpan.FromMilliseconds(elapsed);

        // Hours appear only when the run took at least an hour: 65000 ms prints "01m:05s", and
        // 3725000 ms prints "01h:02m:05s".
        if (elapsedTime.Hours > 0)
        {
          timeOut = string.Format("{0:D2}h:{1:D2}m:{2:D2}s",
                              elapsedTime.Hours,
                              elapsedTime.Minutes,
                              elapsedTime.Seconds);
        }
        else
        {
          timeOut = string.Format("{0:D2}m:{1:D2}s",
                              elapsedTime.Minutes,
                              elapsedTime.Seconds);
        }

        sbLog.AppendLine("Tempo decorrido: " + timeOut);


        Sender.UpdateProgress(100);
        Application.DoEvents();

        // The form receives the error count and the full report text only after both XML files
        // have been written.
        Sender.UpdateStatus(numErros);
        Sender.UpdateLog(sbLog.ToString());
      }

      catch (Exception ex)
      {
        // Catches any failure not handled above, including missing STORE files and rethrown
        // serialization errors; it logs the failure, shows the message, and returns without
        // updating status or log.
        SimpleLogger.SimpleLog.Error(ex.Message, true);
        MessageBox.Show("Erro: " + ex.Message);
        return;
      }
    }
  }
}
