-- The OM database: users, the requests sent to the RMS and the limits snapshots it answers with.
CREATE TABLE users (user_id int PRIMARY KEY, user_code text UNIQUE NOT NULL, group_id int NOT NULL, group_code text NOT NULL,
    exchanges_allowed text NOT NULL, manager_version text NOT NULL);

CREATE TABLE rms_request (request_id serial PRIMARY KEY, user_id int NOT NULL, group_id int NOT NULL, user_code text, group_code text,
    request_type int, msmq_path text, manager_version text, exchange text, status char(1), requested_at timestamp DEFAULT now());

-- Columns in the page's cell order; the last eight are shown to the 10X-plus-CRP manager versions only.
CREATE TABLE limits_snapshot (request_id int, exchange text, segment text, cash_limit numeric, collateral_limit numeric,
    limit_type text, gross_exposure numeric, net_exposure numeric, turnover_limit numeric, margin_limit numeric, buy_value numeric,
    sell_value numeric, net_value numeric, span_margin numeric, exposure_margin numeric, mtm_loss numeric, order_value numeric,
    max_order_qty numeric, max_net_qty numeric, premium_limit numeric, delivery_limit numeric, intraday_limit numeric,
    option_buy_limit numeric, option_sell_limit numeric, future_buy_limit numeric, future_sell_limit numeric,
    commodity_limit numeric, currency_limit numeric);
