/*
 * Runs one web screen's request cycle over MMRDTLM detail rows and holds the row entity it works
 * on. OnInit copies database name, event arguments, status and logon id from the view object
 * UID08024BV, and Process opens a writable StreamContext, hands it to the business object
 * UID08024BM, then calls the inherited Process. Each write handler sends the view's entity to the
 * business object, and commits and copies the result back only when the returned entity has no
 * exceptions. OnRetrieve reads without committing and takes the result only when its status is
 * "Verified". Process rolls back on any exception and always closes the context.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    public class UID08024BUI : BaseAction
    {
        private const string ZFILE_NAME = "UID08024BC";
        private const string IXLELIN_EDITION = "MIN"; 

	    /// <summary>
	    /// One instance serves every call on this object: OnRetrieve sets UDEF_CODE and the LOOKUP
	    /// entries in Data, OnUserDef sets four more fields, and nothing here clears them between
	    /// calls.
	    /// </summary>
	    private XEventArgs                 _XEventArgs = new XEventArgs();
	    
        private UID08024BM                         _UID08024BM = new UID08024BM();
	    private Ixlelin.Framework.UI.WebLookup        objWebLookup = new Ixlelin.Framework.UI.WebLookup();
	    private Ixlelin.Framework.UI.WebOption        objWebOption = new Ixlelin.Framework.UI.WebOption();
	    /// <summary>
	    /// OnInit replaces this instance with the view's own panel, so the VIEW_STATUS written in
	    /// ACTIVETAB lands on the view's panel once OnInit has run.
	    /// </summary>
	    private Ixlelin.Framework.UI.WebCellsPanel    oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();
        private ZZCaptions                         _Captions    = new ZZCaptions();
        
        
        /// <summary>
        /// The view is the shared state of the class: every handler reads its Entity, event status
        /// and stage, and writes back the entity, status codes and exception list.
        /// </summary>
        private UID08024BV                         _UID08024BV = new UID08024BV();

	    public UID08024BUI()
	    {}
			
		// DefinedCode for other usage...
		// - PICKUP  : Pick up for default context values
		// - ACTIVETAB : Retrieve value for active tab
		// - LOOKUP  : Retireve filter values from Grid
        public override void OnRetrieve(string cDefined_Code)
		{
            // Set before Retrieves is called, so the business object receives the case code,
            // "NEXT" included when OnDelete calls in here.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            
            // The key fields below are written onto the object the view's Entity returns, and that
            // object is what Retrieves receives.
            UID08024BE objUID08024BE = _UID08024BV.Entity;
            
            
            // Three cases by ZZWebOption: blank searches MM_DT, the marker "ZZLOOKUP_ANY_COLUMN"
            // searches a fixed column list, and any other value is used as the column name; each
            // case saves lookup text and column in ZZPanels under "UID08024B" for ACTIVETAB to
            // restore.
            if ( cDefined_Code == "LOOKUP" )
            {
                if ( _UID08024BV.ZZWebOption != "" )
                {
                    if ( _UID08024BV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN" )
                    {
	                    _XEventArgs.Data["LOOKUP_DATA"]        = _UID08024BV.ZZLookup;
	                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID08024BV.ZZWebOption;

                        _UID08024BV.ZZPanels["UID08024B", "lookup"] = _UID08024BV.ZZLookup;
                        _UID08024BV.ZZPanels["UID08024B", "column"] = _UID08024BV.ZZWebOption;
                    }
                    else
                    {
                        // Any Column Search :)
                        string cLookupColumnName = "";

						// After the nine appends the value is
						// ";MMRDTLM.MM_NO;MMRDTLM.MM_DT;...;MMRDTLM.TRANS_RMK", beginning with a
						// semicolon; the business object gets this list while ZZPanels keeps only
						// the marker, so ACTIVETAB restores the marker and the list is rebuilt on
						// the next lookup.
						cLookupColumnName += ";"  + "MMRDTLM.MM_NO";
						cLookupColumnName += ";"  + "MMRDTLM.MM_DT";
						cLookupColumnName += ";"  + "MMRDTLM.ITEM_NO";
						cLookupColumnName += ";"  + "MMRDTLM.UOM_CODE";
						cLookupColumnName += ";"  + "MMRDTLM.TRANS_UDFX1";
						cLookupColumnName += ";"  + "MMRDTLM.TRANS_UDFX3";
						cLookupColumnName += ";"  + "MMRDTLM.TRANS_UDFX4";
						cLookupColumnName += ";"  + "MMRDTLM.REFX_NO";				   
						cLookupColumnName += ";"  + "MMRDTLM.TRANS_RMK";
                        
	                    _XEventArgs.Data["LOOKUP_DATA"]        = _UID08024BV.ZZLookup;
	                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cLookupColumnName;

                        _UID08024BV.ZZPanels["UID08024B", "lookup"] = _UID08024BV.ZZLookup;
                        _UID08024BV.ZZPanels["UID08024B", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
	                _XEventArgs.Data["LOOKUP_DATA"]        = _UID08024BV.ZZLookup;
	                _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "MM_DT";

                    _UID08024BV.ZZPanels["UID08024B", "lookup"] = _UID08024BV.ZZLookup;
                    // The blank column is stored, so ACTIVETAB restores no column.
                    _UID08024BV.ZZPanels["UID08024B", "column"] = _UID08024BV.ZZWebOption;
                }
            }
            else if ( cDefined_Code == "PICKUP" )
            {
                // ZZEventOpts is read as pairs split on '|' with '=' between key and value, the
                // same "MM_DT=..." form PK_DATA builds; only MM_DT is taken from it.
                Ixlelin.Framework.Util.Spliter objSpliter = new Ixlelin.Framework.Util.Spliter( _UID08024BV.ZZEventOpts );

                        // Separators and the Base64 flag must be set before Split() runs, since
                        // Split parses with whatever settings are in place.
                        objSpliter.Separator  = '|';
                        objSpliter.Separatorb = '=';
                        objSpliter.DecodeBase64 = true;

                        objSpliter.Split();
                        
                        objUID08024BE.MM_DT = objSpliter["MM_DT"];
            }
            else if ( cDefined_Code == "ACTIVETAB" )
            {
                // Restores what the LOOKUP case stored, plus stage and view status, so the screen
                // comes back with its last search when its tab becomes active again.
                _UID08024BV.ZZLookup     = _UID08024BV.ZZPanels["UID08024B", "lookup"];
                _UID08024BV.ZZWebOption  = _UID08024BV.ZZPanels["UID08024B", "column"];
                _UID08024BV.ZZEventStage = _UID08024BV.ZZPanels["UID08024B", "stage"];
	            oWebWxfPanel.VIEW_STATUS = _UID08024BV.ZZPanels.getVContexts("UID08024B", "view_status");

				// To plug data fetched to Control from ACTIVETAB :)
                objUID08024BE.MM_NO = _UID08024BV.ZZPanels["UID08024A", "XMM_NO"];
            }

            // Runs for every case code, so the MM_NO passed to Retrieves always comes from the
            // value stored under panel "UID08024A", key "XMM_NO".
            objUID08024BE.MM_NO = _UID08024BV.ZZPanels["UID08024A", "XMM_NO"];

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 " );

            // A new UID08024BE starts as "Unproven"; the view only takes the result when Retrieves
            // returns it as "Verified".
            UID08024BE objEntityUID08024BE = _UID08024BM.Retrieves( _XEventArgs, objUID08024BE );
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntityUID08024BE.DATA_STATUS_CODE );

            // Traces each returned exception as name, logistic text and reference, for debugging
            // only.
            foreach( LogisticException objLogisticException in objEntityUID08024BE.Exceptions )
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objLogisticException.Name + " - " + objLogisticException.Logistic + " - " +  objLogisticException.Refx );
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " +  objEntityUID08024BE.Exceptions.Count );
            ZZTrace.Debug(ZFILE_NAME, objEntityUID08024BE.MM_DT );
            
            if ( cDefined_Code == "LOOKUP" )
            {
               // On "Verified" the view takes the returned entity and moves the event status and
               // stage into its view codes; otherwise it keeps its previous entity, while the
               // exceptions below still reach it.
               if ( objEntityUID08024BE.DATA_STATUS_CODE == "Verified" )		// Open a record successfully :)
                {
                   _UID08024BV.Entity             = objEntityUID08024BE;
                   _UID08024BV.ZZVIEW_STATUS_CODE = _UID08024BV.ZZEventStatus;
                   _UID08024BV.ZZVIEW_STAGEU_CODE = _UID08024BV.ZZEventStage;
                }			   
            }
            else 
            {           
               if ( objEntityUID08024BE.DATA_STATUS_CODE == "Verified" )		// Open a record successfully :)
                {
                   _UID08024BV.Entity             = objEntityUID08024BE;
                   _UID08024BV.ZZVIEW_STATUS_CODE = _UID08024BV.ZZEventStatus;
                   _UID08024BV.ZZVIEW_STAGEU_CODE = _UID08024BV.ZZEventStage;
                }
            }

            // Assigned in every case, so an empty list from a clean retrieval replaces earlier
            // errors on the view.
            _UID08024BV.Exceptions = objEntityUID08024BE.Exceptions;
		}

        public override void OnDefault()
		{
            // Trans.Commit uses the context Process created, so this handler works only inside a
            // Process call.
            UID08024BE objEntityUID08024BE = _UID08024BM.Default( _UID08024BV.Entity );

            // Commit and view update happen together only when Default returns no exceptions; on
            // any exception nothing is committed here and the view keeps its old entity.
            if ( objEntityUID08024BE.Exceptions.Count == 0 )
			{
				Trans.Commit();
                _UID08024BV.Entity             = objEntityUID08024BE;
                _UID08024BV.ZZVIEW_STATUS_CODE = _UID08024BV.ZZEventStatus;
                _UID08024BV.ZZVIEW_STAGEU_CODE = _UID08024BV.ZZEventStage;
			}

            _UID08024BV.Exceptions = objEntityUID08024BE.Exceptions;
		}

        public override void OnUpdate()
		{
            // Same commit rule as OnDefault, with the returned status and exceptions traced first.
            UID08024BE objEntityUID08024BE = _UID08024BM.Update( _UID08024BV.Entity );
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntityUID08024BE.DATA_STATUS_CODE );

            foreach( LogisticException objLogisticException in objEntityUID08024BE.Exceptions )
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objLogisticException.Name + " - " + objLogisticException.Logistic + " - " +  objLogisticException.Refx );
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " +  objEntityUID08024BE.Exceptions.Count );

            if ( objEntityUID08024BE.Exceptions.Count == 0 )
			{
				Trans.Commit();
                _UID08024BV.Entity             = objEntityUID08024BE;
                _UID08024BV.ZZVIEW_STATUS_CODE = _UID08024BV.ZZEventStatus;
                _UID08024BV.ZZVIEW_STAGEU_CODE = _UID08024BV.ZZEventStage;
			}

            _UID08024BV.Exceptions = objEntityUID08024BE.Exceptions;

		}

        public override void OnAddNew()
		{
            // Same commit rule and tracing as OnUpdate, applied to the entity AddNew returns.
            UID08024BE objEntityUID08024BE = _UID08024BM.AddNew( _UID08024BV.Entity );
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntityUID08024BE.DATA_STATUS_CODE );

            foreach( LogisticException objLogisticException in objEntityUID08024BE.Exceptions )
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objLogisticException.Name + " - " + objLogisticException.Logistic + " - " +  objLogisticException.Refx );
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " +  objEntityUID08024BE.Exceptions.Count );

            if ( objEntityUID08024BE.Exceptions.Count == 0 )
			{
				Trans.Commit();
                _UID08024BV.Entity             = objEntityUID08024BE;
                _UID08024BV.ZZVIEW_STATUS_CODE = _UID08024BV.ZZEventStatus;
                _UID08024BV.ZZVIEW_STAGEU_CODE = _UID08024BV.ZZEventStage;
			}

            _UID08024BV.Exceptions = objEntityUID08024BE.Exceptions;
		}

        public override void OnDelete()
		{
            // The view's entity is not replaced by Delete's result; after a clean delete the view
            // is refilled by the retrieval below.
            UID08024BE objEntityUID08024BE = _UID08024BM.Delete( _UID08024BV.Entity );

            if ( objEntityUID08024BE.Exceptions.Count == 0 )
			{
				Trans.Commit();

                // "NEXT" matches none of the three named cases, so the retrieval only takes MM_NO
                // from the "UID08024A" panel value; the exception list it sets is then overwritten
                // below by Delete's empty list.
                OnRetrieve( "NEXT" );		// Call to default...
                _UID08024BV.ZZVIEW_STATUS_CODE = _UID08024BV.ZZEventStatus;
                _UID08024BV.ZZVIEW_STAGEU_CODE = _UID08024BV.ZZEventStage;
			}

            _UID08024BV.Exceptions = objEntityUID08024BE.Exceptions;
		}

        /// <summary>
        /// Like the other write handlers, this commits what UserDefine writes only when it returns
        /// no exceptions.
        /// </summary>
        public override void OnUserDef( string cAction_Code, string cDefined_Code )
		{
             // UDEF_CODE, _Events, _Status Code :)	
            _XEventArgs.UDEF_CODE   = cDefined_Code;
            // The action code, the view's current status and the sender name travel in _XEventArgs
            // together with the defined code, so UserDefine receives all four.
            _XEventArgs.Events      = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID08024BV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender      = "UID08024B";

            UID08024BE objEntityUID08024BE = _UID08024BM.UserDefine( _XEventArgs, _UID08024BV.Entity );

            if ( objEntityUID08024BE.Exceptions.Count == 0 )
			{
				Trans.Commit();
                _UID08024BV.Entity             = objEntityUID08024BE;
                _UID08024BV.ZZVIEW_STATUS_CODE = _UID08024BV.ZZEventStatus;
                _UID08024BV.ZZVIEW_STAGEU_CODE = _UID08024BV.ZZEventStage;
                // Traced only on success, so a failed user action leaves just its exceptions on
                // the view.
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code );
            }

            _UID08024BV.Exceptions = objEntityUID08024BE.Exceptions;
		}

        public override void Process()
		{
			 try
			 {	 
                // A new writable context is opened per request before any handler can call Commit
                // or RollBack on it.
                Trans = new StreamContext( DbName );
                Trans.Writeable = true;

                // The business object receives the same context and live block before Initialize
                // and before the inherited Process run, so its work shares the handlers' commit
                // and rollback.
                _UID08024BM.Trans = Trans;
	            _UID08024BM.ZZLiveBlock = _UID08024BV.ZZLiveBlock;

                _UID08024BM.Initialize();  // Play with Business Method INSTANCE :)

				base.Process();  // Parent Process...
				ZZTrace.Debug(ZFILE_NAME, "Process" );

             }
             catch( LogisticException excpLogistic )
             {
                // The exception is added to the view's list as-is, then the transaction is rolled
                // back; a rollback failure is traced and not rethrown.
                _UID08024BV.Exceptions.Add( excpLogistic );	// Common use :)

                ZZTrace.Error(ZFILE_NAME, excpLogistic );

                try {  Trans.RollBack(); }
                catch( Exception err )  { ZZTrace.Error(ZFILE_NAME, err ); }
             }
             catch( Exception e )
             {
				ZZTrace.Error(ZFILE_NAME, e );
                // Any other exception is shown with the screen's caption and traced; a failure
                // during rollback is traced, so that the finally block still closes the connection.
                _UID08024BV.Exceptions.Add( new LogisticException( "UID08024B", e.Message, "" ) );
                try { Trans.RollBack(); }
                catch( Exception err ) { ZZTrace.Error(ZFILE_NAME, err ); }
             }
             finally
             {
                // Runs after success and after both catch blocks, so the context is closed on
                // every path that reaches here.
                Trans.Close();
                
                ZZTrace.Debug(ZFILE_NAME, "Finally" ); 
             }
         }


        public override void OnInit( HttpContext objHttpContext )
        {
			// The view must be initialized from the HTTP context first, since the next lines read
			// DbName, event arguments, status and logon id from it; DbName is what Process later
			// opens.
			_UID08024BV.OnInit( objHttpContext );
			oWebWxfPanel = _UID08024BV.ZZWebCellsPanel;
			
            DbName            = _UID08024BV.DbName;
            ZZEventArgs       = _UID08024BV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID08024BV.ZZVIEW_STATUS_CODE;
			_UID08024BM.ZZLOGON_ID = _UID08024BV.ZZLOGON_ID;
			// setValue comes last, after the view has been initialized and its values copied here.
			_UID08024BV.setValue();
		}

        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue runs before the view renders.
            _UID08024BV.getValue();
			_UID08024BV.Render( objTextWriter );
        }
    }

    /// <summary>
    /// Entity for one row: properties mapped by AttributeMapping either to MMRDTLM columns or to
    /// "VARIABLE", plus status, security and audit fields that carry no mapping.
    /// </summary>
    public class UID08024BE : EntityObject
    {
		private string _MM_NO                       = "";
		private string _MM_DT                       = "";
		private int    _SERIAL_NO                   = 0;
		private string _TRANS_CODE                  = "";
		private string _WH_CODE                     = "";
		/// <summary>
		/// Has no initializer, so it starts as default(DateTime) until set.
		/// </summary>
		private System.DateTime _TRANS_DATE;
		private string _ITEM_NO                     = "";
		private string _ITEM_NAME01                 = "";
		private string _UOM_CODE                    = "";
		private string _ITEM_NAME02                 = "";
		private string _TRANS_UDFX1                 = "";
		private string _TRANS_UDFX3                 = "";
		private string _TRANS_UDFX4                 = "";
		private decimal _TRANS_QTY                  = 0;
		private decimal _UNIT_PRICE                 = 0;
		private decimal _STK_QTY                    = 0;
		private string _REFX_NO                     = "";
		private string _TRANS_RMK                   = "";
		
        /// <summary>
        /// A public field starting empty; every write handler tests its Count against zero to
        /// decide whether to commit.
        /// </summary>
        public List<LogisticException> Exceptions   = new List<LogisticException>();
		private string _DATA_ATVT_CODE              = "";
		/// <summary>
		/// "Unproven" is the starting value; OnRetrieve only accepts an entity whose status is
		/// "Verified".
		/// </summary>
		private string _DATA_STATUS_CODE            = "Unproven";
		private string _ATVT_CODE                   = "";
		private string _P_DATA                      = "";
		private Wxf _Wxf                            = new Wxf();
        
		private string _USECURITY_CODE1             = "";
		private string _USECURITY_CODE2             = "";
		private string _USECURITY_CODE3             = "";
		private string _USECURITY_CODE4             = "";
		private string _USECURITY_CODE5             = "";
		private string _USECURITY_CODE6             = "";
		private             int _USECURITY_RIGHT    = 50;
        private string _UZADD_DATE                  = "";
        private string _UZADD_USER                  = "";
        private string _UZCHG_DATE                  = "";
        private string _UZCHG_USER                  = "";

        public UID08024BE()  {}

	/// <summary>
	/// Of the MMRDTLM-mapped properties, all but SERIAL_NO, TRANS_QTY and UNIT_PRICE appear in the
	/// any-column lookup list built in OnRetrieve.
	/// </summary>
	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "MM_NO" )]
	public string MM_NO { get{ return _MM_NO;} set { _MM_NO = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "MM_DT" )]
	public string MM_DT { get{ return _MM_DT;} set { _MM_DT = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "SERIAL_NO" )]
	public int SERIAL_NO { get{ return _SERIAL_NO;} set { _SERIAL_NO = value;} } 

	[AttributeMapping( TableName = "VARIABLE", ColumnName = "TRANS_CODE" )]
	public string TRANS_CODE { get{ return _TRANS_CODE;} set { _TRANS_CODE = value;} } 

	[AttributeMapping( TableName = "VARIABLE", ColumnName = "WH_CODE" )]
	public string WH_CODE { get{ return _WH_CODE;} set { _WH_CODE = value;} } 

	[AttributeMapping( TableName = "VARIABLE", ColumnName = "TRANS_DATE" )]
	public System.DateTime TRANS_DATE { get{ return _TRANS_DATE;} set { _TRANS_DATE = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "ITEM_NO" )]
	public string ITEM_NO { get{ return _ITEM_NO;} set { _ITEM_NO = value;} } 

	[AttributeMapping( TableName = "VARIABLE", ColumnName = "ITEM_NAME01" )]
	public string ITEM_NAME01 { get{ return _ITEM_NAME01;} set { _ITEM_NAME01 = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "UOM_CODE" )]
	public string UOM_CODE { get{ return _UOM_CODE;} set { _UOM_CODE = value;} } 

	[AttributeMapping( TableName = "VARIABLE", ColumnName = "ITEM_NAME02" )]
	public string ITEM_NAME02 { get{ return _ITEM_NAME02;} set { _ITEM_NAME02 = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX1" )]
	public string TRANS_UDFX1 { get{ return _TRANS_UDFX1;} set { _TRANS_UDFX1 = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX3" )]
	public string TRANS_UDFX3 { get{ return _TRANS_UDFX3;} set { _TRANS_UDFX3 = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_UDFX4" )]
	public string TRANS_UDFX4 { get{ return _TRANS_UDFX4;} set { _TRANS_UDFX4 = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_QTY" )]
	public decimal TRANS_QTY { get{ return _TRANS_QTY;} set { _TRANS_QTY = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "UNIT_PRICE" )]
	public decimal UNIT_PRICE { get{ return _UNIT_PRICE;} set { _UNIT_PRICE = value;} } 

	[AttributeMapping( TableName = "VARIABLE", ColumnName = "STK_QTY" )]
	public decimal STK_QTY { get{ return _STK_QTY;} set { _STK_QTY = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "REFX_NO" )]
	public string REFX_NO { get{ return _REFX_NO;} set { _REFX_NO = value;} } 

	[AttributeMapping( TableName = "MMRDTLM", ColumnName = "TRANS_RMK" )]
	public string TRANS_RMK { get{ return _TRANS_RMK;} set { _TRANS_RMK = value;} } 

////The usecurity fields as follows.

    public string DATA_STATUS_CODE
	{
		get{ return _DATA_STATUS_CODE; } 
		set{ _DATA_STATUS_CODE = value;}
	}

    public string DATA_ATVT_CODE
	{
		get{ return _DATA_ATVT_CODE;} 
		set{ _DATA_ATVT_CODE = value;}
	}

    public string ATVT_CODE 
	{ 
		get{ return _ATVT_CODE;}
		set{ _ATVT_CODE  = value;}
	}

    public string P_DATA 
	{ 
		get{ return _P_DATA;}
		set{ _P_DATA  = value;}
	}

    public Wxf Wxf
	{ 
        get{ return _Wxf;}
        set{ _Wxf = value;}
	}

    /// <summary>
    /// Computed on each read, so it follows MM_DT: with MM_DT "A1" it returns the Base64 encoding
    /// of "MM_DT=A1".
    /// </summary>
    public string PK_DATA 
	{ 
		get{ 
            return Ixlelin.Framework.Util.ZZGeneral.Base64Encoder( "MM_DT=" + MM_DT );
			}
	}

	public string USECURITY_CODE1 
	{ 
		get{ return _USECURITY_CODE1;}
		set{ _USECURITY_CODE1 = value;}
	}
	
	public string USECURITY_CODE2 
	{ 
		get{ return _USECURITY_CODE2;}
		set{ _USECURITY_CODE2 = value;}
	}

	public string USECURITY_CODE3 
	{ 
		get{ return _USECURITY_CODE3;}
		set{ _USECURITY_CODE3 = value;}
	}

	public string USECURITY_CODE4 
	{ 
		get{ return _USECURITY_CODE4;}
		set{ _USECURITY_CODE4 = value;}
	}

	public string USECURITY_CODE5 
	{ 
		get{ return _USECURITY_CODE5;}
		set{ _USECURITY_CODE5 = value;}
	}

	public string USECURITY_CODE6 
	{ 
		get{ return _USECURITY_CODE6;}
		set{ _USECURITY_CODE6 = value;}
	}

	/// <summary>
	/// Starts at 50 unless set.
	/// </summary>
	public int USECURITY_RIGHT 
	{ 
		get{ return _USECURITY_RIGHT;}
		set{ _USECURITY_RIGHT = value;}
	}

	public string UZADD_DATE 
	{ 
		get{ return _UZADD_DATE;}
		set{ _UZADD_DATE = value;}
	}
	
	public string UZADD_USER 
	{ 
		get{ return _UZADD_USER;}
		set{ _UZADD_USER = value;}
	}

	public string UZCHG_DATE 
	{ 
		get{ return _UZCHG_DATE;}
		set{ _UZCHG_DATE = value;}
	}

	public string UZCHG_USER 
	{ 
		get{ return _UZCHG_USER;}
		set{ _UZCHG_USER = value;}
	}
    }
}
